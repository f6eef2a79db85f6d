// Stand-in for Android.App's components: Application, Activity (lifecycle run by the device), ActivityGroup with LocalActivityManager, Service, fragments, and the activity Window.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// Only Canceled exists in this stub; Android's Result also has Ok (-1) and FirstUser (1).
	/// </summary>
	public enum Result { Canceled = 0 }

	public enum StartCommandResult { Sticky = 1 }

	[Flags]
	public enum StartCommandFlags { }

	public class Application : ContextWrapper
	{
		public static Context Context => Device.Application;
	}

	public class Activity : ContextWrapper
	{
		FragmentManager fragmentManager;

		public Activity () { Window = new Window (this); }

		public Intent Intent { get; set; }
		public Activity Parent { get; internal set; }
		public Window Window { get; }
		public Application Application => Device.Application;
		public LayoutInflater LayoutInflater => new LayoutInflater (this);
		public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager (this);

		protected internal virtual void OnCreate (Bundle savedInstanceState) { }
		protected internal virtual void OnStart () { }
		protected internal virtual void OnRestart () { }
		protected internal virtual void OnResume () { }
		protected internal virtual void OnPause () { }
		protected internal virtual void OnStop () { }
		protected internal virtual void OnDestroy () { }
		protected internal virtual void OnNewIntent (Intent intent) { }
		protected internal virtual void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
		/// <summary>
		/// The body is empty here, while Android's version saves the state of the window's views.
		/// </summary>
		protected virtual void OnSaveInstanceState (Bundle outState) { }
		public virtual void OnBackPressed () => Finish ();

		public virtual void SetContentView (int layoutResID)
		{
			Window.Content.RemoveAllViews ();
			Window.Content.AddView (LayoutInflater.Inflate (layoutResID, null));
		}

		public View FindViewById (int id) => Window.DecorView.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		public void RunOnUiThread (Action action)
		{
			if (Device.OnUiThread)
				action ();
			else
				Device.Post (action);
		}

		public void StartActivityForResult (Intent intent, int requestCode) => Device.StartActivity (this, intent, requestCode);
		/// <summary>
		/// Empty here, unlike Android, where it sets the progress indicator in the title bar.
		/// </summary>
		public void SetProgress (int progress) { }

		public virtual void Finish ()
		{
			if (Parent != null) {
				Parent.FinishFromChild (this);
				return;
			}
			Device.Post (() => { if (Device.Activities.Contains (this)) Device.Destroy (this); });
		}

		public virtual void FinishFromChild (Activity child) => Finish ();

		internal long Shown;
		internal void Begin () { Shown = ++ShownCount; OnCreate (null); OnStart (); OnResume (); }
		internal void End () { OnPause (); OnStop (); OnDestroy (); }
		internal static long ShownCount;
	}

	public class ActivityGroup : Activity
	{
		public ActivityGroup () { LocalActivityManager = new LocalActivityManager (this, false); }
		public LocalActivityManager LocalActivityManager { get; }

		protected internal override void OnDestroy ()
		{
			base.OnDestroy ();
			foreach (var child in LocalActivityManager.Children.Values)
				child.End ();
			LocalActivityManager.Children.Clear ();
		}
	}

	// Hosts child activities: each lives in its own Window whose DecorView the parent places in its views.
	public class LocalActivityManager : Java.Lang.Object
	{
		readonly Activity parent;
		internal readonly Dictionary<string, Activity> Children = new Dictionary<string, Activity> ();

		/// <summary>
		/// singleMode is ignored in this stub; in Android, true keeps at most one child activity
		/// resumed.
		/// </summary>
		public LocalActivityManager (Activity parent, bool singleMode) { this.parent = parent; }

		public Activity GetActivity (string id) => Children.GetValueOrDefault (id);

		public Window StartActivity (string id, Intent intent)
		{
			var type = Device.Resolve (intent, typeof (Activity));
			if (Children.TryGetValue (id, out var old)) {
				if (intent.FilterEquals (old.Intent))
					return Bring (old);
				Children.Remove (id);
				old.End ();
			}
			var child = (Activity) Activator.CreateInstance (type);
			child.Intent = intent;
			child.Parent = parent;
			Children [id] = child;
			child.Begin ();
			return Bring (child);
		}

		Window Bring (Activity child)
		{
			child.Shown = ++Activity.ShownCount;
			return child.Window;
		}
	}

	public abstract class Service : ContextWrapper
	{
		internal IBinder Binder;
		internal readonly List<IServiceConnection> Bindings = new List<IServiceConnection> ();

		public virtual void OnCreate () { }
		public abstract IBinder OnBind (Intent intent);
		public virtual StartCommandResult OnStartCommand (Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
		public virtual void OnDestroy () { }
		/// <summary>
		/// Does nothing here; in Android it takes the service out of the foreground state and, if
		/// asked, removes its notification.
		/// </summary>
		public void StopForeground (bool removeNotification) { }
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal FragmentManager (Activity activity) { Activity = activity; }
		internal Activity Activity { get; }
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
	}

	public class DialogFragment : Fragment
	{
		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);

		public void Show (FragmentManager manager, string tag)
		{
			Activity = manager.Activity;
			Device.Post (() => {
				OnCreate (null);
				OnCreateDialog (null).Show ();
			});
		}
	}
}

namespace Android.Views
{
	public class Window : Java.Lang.Object
	{
		internal Window (Android.Content.Context context) { DecorView = new Android.Widget.FrameLayout (context); }
		public View DecorView { get; }
		internal ViewGroup Content => (ViewGroup) DecorView;
	}
}
