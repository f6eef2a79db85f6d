// Stand-in for Android.Content.Context and ContextWrapper: what the app and the push binding pass around as a context; the device does the work.
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;

namespace Android.Content
{
	public abstract partial class Context : Java.Lang.Object
	{
		public const string AlarmService = "alarm";
		public const string AudioService = "audio";
		public const string InputMethodService = "input_method";
		public const string NotificationService = "notification";
		public const string PowerService = "power";
		public const string WifiService = "wifi";
		public const string WindowService = "window";

		public virtual Context ApplicationContext => Device.Application;
		public virtual string PackageName => Device.PackageName;
		public virtual PackageManager PackageManager => PackageManager.Instance;
		public virtual AssetManager Assets => AssetManager.Instance;
		public virtual Resources Resources => Resources.Instance;

		public virtual void StartActivity (Intent intent) => Device.StartActivity (this, intent);
		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		public virtual ComponentName StartService (Intent service)
		{
			// startId is always 1 here; Android gives each start request a new, increasing
			// startId.
			Device.Post (() => Device.GetService (service)?.OnStartCommand (service, 0, 1));
			return service.Component;
		}

		public virtual bool BindService (Intent service, IServiceConnection conn, Bind flags)
		{
			Device.Post (() => {
				var s = Device.GetService (service);
				s.Bindings.Add (conn);
				s.Binder ??= s.OnBind (service);
				conn.OnServiceConnected (new ComponentName (PackageName, Device.JavaName (s.GetType ())), s.Binder);
			});
			// Always true here; Android returns false when no service matches the intent.
			return true;
		}

		public virtual void UnbindService (IServiceConnection conn)
		{
			foreach (var s in Device.Services.Values)
				s.Bindings.Remove (conn);
		}

		public virtual void SendBroadcast (Intent intent) => Device.SendBroadcast (intent);

		public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			Device.Receivers.Add ((receiver, filter, this));
			// Always null here; Android returns the current sticky broadcast that matches the
			// filter, if there is one.
			return null;
		}

		public virtual void UnregisterReceiver (BroadcastReceiver receiver) => Device.Receivers.RemoveAll (r => r.Receiver == receiver);

		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode) => SharedPreferences.Get (name);

		public virtual Java.Lang.Object GetSystemService (string name)
		{
			lock (Device.SystemServices) {
				if (!Device.SystemServices.TryGetValue (name, out var s)) {
					s = name switch {
						AlarmService => new AlarmManager (),
						AudioService => new Android.Media.AudioManager (),
						InputMethodService => new Android.Views.InputMethods.InputMethodManager (),
						NotificationService => new NotificationManager (),
						PowerService => new Android.OS.PowerManager (),
						WifiService => new Android.Net.Wifi.WifiManager (),
						WindowService => new Android.Views.WindowManager (),
						_ => null,
					};
					Device.SystemServices [name] = s;
				}
				return s;
			}
		}
	}

	public class ContextWrapper : Context
	{
		public Context BaseContext => Device.Application;
	}
}
