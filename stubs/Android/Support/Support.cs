// Stand-in for the Android support libraries the app names: Support.V4.App (Fragment, FragmentActivity, NotificationCompat, ActivityCompat: permissions granted and recorded) and Support.V4.Widget.SwipeRefreshLayout.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		internal View View;
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
	}

	public class FragmentActivity : Activity
	{
		FragmentManager manager;
		public FragmentManager SupportFragmentManager => manager ??= new FragmentManager (this);
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly Activity Activity;
		internal readonly Dictionary<int, Fragment> Added = new Dictionary<int, Fragment> ();
		internal FragmentManager (Activity activity) { Activity = activity; }
		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);
	}

	// Committed on the looper, as Android commits: Replace takes out the container's fragment and puts the new one's view in.
	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<(int Id, Fragment Fragment)> replaces = new List<(int, Fragment)> ();
		internal FragmentTransaction (FragmentManager manager) { this.manager = manager; }

		public FragmentTransaction Replace (int containerViewId, Fragment fragment)
		{
			replaces.Add ((containerViewId, fragment));
			return this;
		}

		public int Commit ()
		{
			Device.Post (() => {
				foreach (var (id, fragment) in replaces) {
					var container = manager.Activity.FindViewById<ViewGroup> (id);
					if (manager.Added.TryGetValue (id, out var old))
						container.RemoveView (old.View);
					manager.Added [id] = fragment;
					fragment.OnCreate (null);
					fragment.View = fragment.OnCreateView (manager.Activity.LayoutInflater, container, null);
					container.AddView (fragment.View);
				}
			});
			// Always 0 here, where Android's commit returns the back-stack entry id, or a negative
			// number when AddToBackStack was not called.
			return 0;
		}
	}

	public class NotificationCompat : Java.Lang.Object { }

	public class ActivityCompat : Java.Lang.Object
	{
		/// <summary>
		/// Only records the permissions: no dialog is shown and the activity's
		/// OnRequestPermissionsResult is never called, where Android asks the user and then calls
		/// it.
		/// </summary>
		public static void RequestPermissions (Activity activity, string [] permissions, int requestCode)
		{
			lock (Device.Permissions) Device.Permissions.AddRange (permissions);
		}
	}
}

namespace Android.Support.V4.Widget
{
	public class SwipeRefreshLayout : ViewGroup
	{
		public SwipeRefreshLayout (Context context) : base (context) { }
		public SwipeRefreshLayout (Context context, IAttributeSet attrs) : base (context) { }
		public bool Refreshing { get; set; }
		public event System.EventHandler Refresh;
		internal bool Pull () { Refreshing = true; Refresh?.Invoke (this, System.EventArgs.Empty); return Refresh != null; }
	}
}
