// Stand-in for Android.Content's messages and their parts: Intent, ComponentName, IntentFilter, BroadcastReceiver, service connections, shared preferences (persisted in the device's data folder), and Content.PM / Content.Res (manifest, assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;
using Android.OS;
using Newtonsoft.Json.Linq;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000, ClearWhenTaskReset = 0x00080000 }

	[Flags]
	public enum Bind { AutoCreate = 1 }

	public enum FileCreationMode { Private = 0 }

	public class Intent : Java.Lang.Object
	{
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionMediaButton = "android.intent.action.MEDIA_BUTTON";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionTimeChanged = "android.intent.action.TIME_SET";
		public const string ActionTimezoneChanged = "android.intent.action.TIMEZONE_CHANGED";
		public const string ActionView = "android.intent.action.VIEW";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string ExtraKeyEvent = "android.intent.extra.KEY_EVENT";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";

		public Intent (string action) { Action = action; }
		public Intent (string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent (Context packageContext, System.Type type) { Component = new ComponentName (Device.PackageName, Device.JavaName (type)); }

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public ComponentName Component { get; set; }
		public string Package { get; set; }
		public string Type { get; set; }
		public ActivityFlags Flags { get; set; }
		public Bundle Extras { get; } = new Bundle ();

		public Intent SetPackage (string package) { Package = package; return this; }
		public Intent SetComponent (ComponentName component) { Component = component; return this; }
		public Intent SetType (string type) { Type = type; return this; }
		public Intent AddFlags (ActivityFlags flags) { Flags |= flags; return this; }

		public Intent PutExtra (string name, string value) { Extras.Values [name] = value; return this; }
		public Intent PutExtra (string name, IParcelable value) { Extras.Values [name] = value; return this; }

		public string GetStringExtra (string name) => Extras.GetString (name);
		public Java.Lang.Object GetParcelableExtra (string name) => Extras.Values.GetValueOrDefault (name) as Java.Lang.Object;

		/// <summary>
		/// Android's filterEquals also compares categories and the component's package; here only
		/// the component's class name counts, so intents that differ only in those are treated as
		/// equal, in PendingIntent lookups too.
		/// </summary>
		internal bool FilterEquals (Intent other) =>
			other != null && Action == other.Action && Data?.ToString () == other.Data?.ToString () && Type == other.Type && Package == other.Package && Component?.ClassName == other.Component?.ClassName;

		public override string ToString () => "Intent { act=" + Action + (Data != null ? " dat=" + Data : "") + (Component != null ? " cmp=" + Component.ClassName : "") + " }";
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName (string pkg, string cls) { PackageName = pkg; ClassName = cls; }
		public string PackageName { get; }
		public string ClassName { get; }
		public override string ToString () => "ComponentInfo{" + PackageName + "/" + ClassName + "}";
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter (string action) { Actions.Add (action); }
		internal List<string> Actions { get; } = new List<string> ();
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive (Context context, Intent intent);
	}

	public interface IServiceConnection : Android.Runtime.IJavaObject
	{
		void OnServiceConnected (ComponentName name, IBinder service);
		void OnServiceDisconnected (ComponentName name);
	}

	public interface ISharedPreferences : Android.Runtime.IJavaObject
	{
		string GetString (string key, string defValue);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor PutString (string key, string value);
		bool Commit ();
	}

	// One JSON file a preferences name, in DataDir/shared_prefs, as Android keeps one XML file.
	class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences> ();
		readonly string path;
		readonly JObject values;

		SharedPreferences (string path)
		{
			this.path = path;
			values = File.Exists (path) ? JObject.Parse (File.ReadAllText (path)) : new JObject ();
		}

		internal static SharedPreferences Get (string name)
		{
			var path = Path.Combine (Device.DataDir, "shared_prefs", name + ".json");
			lock (open)
				return open.TryGetValue (path, out var p) ? p : open [path] = new SharedPreferences (path);
		}

		public string GetString (string key, string defValue) { lock (values) return values.TryGetValue (key, out var v) ? (string) v : defValue; }
		public ISharedPreferencesEditor Edit () => new Editor (this);

		class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, string> changes = new Dictionary<string, string> ();
			public Editor (SharedPreferences prefs) { this.prefs = prefs; }
			public ISharedPreferencesEditor PutString (string key, string value) { changes [key] = value; return this; }
			public bool Commit ()
			{
				lock (prefs.values) {
					foreach (var c in changes)
						prefs.values [c.Key] = c.Value;
					Directory.CreateDirectory (Path.GetDirectoryName (prefs.path));
					File.WriteAllText (prefs.path, prefs.values.ToString ());
				}
				return true;
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum LaunchMode { Multiple = 0, SingleTask = 2 }

	[Flags]
	public enum ConfigChanges { KeyboardHidden = 32, Orientation = 128, ScreenSize = 1024 }

	public enum ScreenOrientation { Portrait = 1 }

	[Flags]
	public enum PackageInfoFlags { }

	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName { get; set; }
		public int VersionCode { get; set; }
	}

	// Reads the app's Properties/AndroidManifest.xml, as the installed package would carry it.
	public class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager Instance = new PackageManager ();
		static readonly System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// packageName and flags are ignored, so every call describes this app's manifest; Android
		/// throws NameNotFoundException for a package that is not installed.
		/// </summary>
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags) => new PackageInfo {
			VersionName = (string) Device.Manifest.Attribute (android + "versionName"),
			VersionCode = (int?) Device.Manifest.Attribute (android + "versionCode") ?? 0,
		};
	}
}

namespace Android.Content.Res
{
	// The app's Assets folder, next to the app assembly.
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager ();
		internal static string PathOf (string fileName) => Path.Combine (Device.AppDir, "Assets", fileName);
		/// <summary>
		/// A missing asset throws System.IO.FileNotFoundException here, where Xamarin.Android
		/// raises Java.IO.FileNotFoundException.
		/// </summary>
		public Stream Open (string fileName) => File.OpenRead (PathOf (fileName));
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources ();

		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics ();
		Resources () { new Android.Views.Display ().GetMetrics (DisplayMetrics); }
		// The file Resources/drawable/NAME.* that the app's Resource.Drawable constant names.
		internal static string DrawablePath (int id)
		{
			var name = Device.NameOf (Device.Drawables, id);
			return name == null ? null : Directory.GetFiles (Path.Combine (Device.AppDir, "Resources", "drawable"), name + ".*").FirstOrDefault ();
		}
	}
}
