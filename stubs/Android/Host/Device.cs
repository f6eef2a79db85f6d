// Stand-in for the Android device itself: boots the app, runs its UI looper and clock, starts activities, services and receivers, and keeps what the screen shows.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Host
{
	public class Alarm { public long At; public PendingIntent Operation; }

	public static partial class Device
	{
		public static Assembly App { get; private set; }
		public static string AppDir { get; private set; }
		public static string DataDir { get; private set; }
		public static string PackageName { get; private set; }
		public static XElement Manifest { get; private set; }
		public static Application Application { get; private set; }

		public static readonly List<Activity> Activities = new List<Activity> ();
		public static readonly List<Dialog> Dialogs = new List<Dialog> ();
		public static readonly List<(string Text, long Until)> Toasts = new List<(string, long)> ();
		public static readonly Dictionary<int, Notification> Notifications = new Dictionary<int, Notification> ();
		public static readonly List<Intent> ExternalIntents = new List<Intent> ();
		public static readonly List<Alarm> Alarms = new List<Alarm> ();
		public static readonly List<Exception> Errors = new List<Exception> ();
		public static readonly List<string> Permissions = new List<string> ();
		public static string NextCameraFile, NextGalleryFile;
		internal static int HttpInFlight;

		internal static Dictionary<string, int> Ids, Layouts, Drawables;
		internal static List<Type> Components = new List<Type> ();
		internal static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object> ();
		internal static readonly Dictionary<Type, Service> Services = new Dictionary<Type, Service> ();
		internal static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> Receivers = new List<(BroadcastReceiver, IntentFilter, Context)> ();

		public static void Boot (Assembly app = null, string dataDir = null)
		{
			App = app ?? AppDomain.CurrentDomain.GetAssemblies ().First (a => a.GetType ("BrateLin.Resource") != null);
			AppDir = Path.GetDirectoryName (App.Location);
			DataDir = dataDir ?? Path.Combine (Path.GetTempPath (), "android-device");
			Directory.CreateDirectory (DataDir);
			Manifest = XDocument.Load (Path.Combine (AppDir, "Properties", "AndroidManifest.xml")).Root;
			PackageName = (string) Manifest.Attribute ("package");
			Ids = Constants ("Id"); Layouts = Constants ("Layout"); Drawables = Constants ("Drawable");
			Components = AppDomain.CurrentDomain.GetAssemblies ().Append (App).Distinct ()
				.Where (a => a == App || a.GetReferencedAssemblies ().Any (r => r.Name == "Mono.Android"))
				.SelectMany (a => a.GetTypes ()).ToList ();
			foreach (var l in new System.Collections.IList [] { Activities, Dialogs, Toasts, ExternalIntents, Alarms, Errors, Receivers, Permissions, Android.Media.MediaPlayer.Loaded })
				l.Clear ();
			Notifications.Clear (); SystemServices.Clear (); Services.Clear ();
			lock (gate) {
				queue.Clear ();
				offset = 0;
			}
			if (ui == null) {
				ui = new Thread (Loop) { IsBackground = true, Name = "main" };
				ui.Start ();
			}
			Application = new Application ();
			SendBroadcast (new Intent (Intent.ActionBootCompleted));
			Pump ();
		}

		static Dictionary<string, int> Constants (string kind) =>
			App.GetType ("BrateLin.Resource+" + kind)?.GetFields ().ToDictionary (f => f.Name, f => (int) f.GetValue (null)) ?? new Dictionary<string, int> ();

		internal static string NameOf (Dictionary<string, int> map, int id) => map.FirstOrDefault (p => p.Value == id).Key;

		// The UI looper: one thread running posted work in order, delayed work when the clock reaches it.
		static Thread ui;
		static readonly object gate = new object ();
		static readonly List<(long Due, long Seq, Action Work)> queue = new List<(long, long, Action)> ();
		static long seq, lastActive, offset;
		static bool busy;
		static readonly Stopwatch uptime = Stopwatch.StartNew ();

		public static bool OnUiThread => Thread.CurrentThread == ui;
		public static long Uptime => uptime.ElapsedMilliseconds + offset;
		public static DateTime Now => DateTime.Now.AddMilliseconds (offset);
		public static long CurrentTimeMillis => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () + offset;

		public static void Post (Action work, long delayMillis = 0)
		{
			lock (gate) {
				queue.Add ((Uptime + delayMillis, seq++, work));
				Monitor.PulseAll (gate);
			}
		}

		static void Loop ()
		{
			while (true) {
				Action work = null;
				lock (gate) {
					while (work == null) {
						var now = Uptime;
						var next = queue.Where (q => q.Due <= now).OrderBy (q => q.Due).ThenBy (q => q.Seq).FirstOrDefault ();
						if (next.Work != null) {
							queue.Remove (next);
							work = next.Work;
							busy = true;
						} else
							Monitor.Wait (gate, 20);
					}
				}
				// An exception from posted work is recorded in Errors and the looper carries on,
				// where on Android an uncaught exception on the main thread ends the app.
				try {
					work ();
				} catch (Exception e) {
					lock (Errors) Errors.Add (e);
					Console.Error.WriteLine ("[device] " + e);
				}
				lock (gate) {
					busy = false;
					lastActive = Environment.TickCount64;
				}
			}
		}

		public static void Run (Action work) => Run<object> (() => { work (); return null; });

		public static T Run<T> (Func<T> work)
		{
			if (OnUiThread)
				return work ();
			T result = default;
			ExceptionDispatchInfo error = null;
			using (var done = new ManualResetEventSlim ()) {
				Post (() => {
					try { result = work (); } catch (Exception e) { error = ExceptionDispatchInfo.Capture (e); } finally { done.Set (); }
				});
				done.Wait ();
			}
			error?.Throw ();
			return result;
		}

		internal static void Touch () { lock (gate) lastActive = Environment.TickCount64; }

		// The app has answered: requests done and work due now run (work posted for later runs at its time). Work queued to
		// the thread pool counts too: a request handed to Task.Run is not yet in flight while the pool is busy.
		public static bool Idle {
			get {
				lock (gate)
					return !busy && HttpInFlight == 0 && ThreadPool.PendingWorkItemCount == 0 && !queue.Any (q => q.Due <= Uptime) && Environment.TickCount64 - lastActive > 150;
			}
		}

		// Runs the looper until nothing is left to do (until == null) or until the condition holds on the UI thread.
		public static bool Pump (Func<bool> until = null, int timeoutMillis = 15000)
		{
			var end = Environment.TickCount64 + timeoutMillis;
			while (Environment.TickCount64 < end) {
				if (until == null ? Idle : Run (until))
					return true;
				Thread.Sleep (20);
			}
			return false;
		}

		// The host clock: moves time on, fires the alarms that came due (as their broadcasts) and ends media that reached their end.
		public static void Advance (TimeSpan by)
		{
			lock (gate) {
				offset += (long) by.TotalMilliseconds;
				Monitor.PulseAll (gate);
			}
			Run (() => {
				foreach (var alarm in Alarms.Where (a => a.At <= CurrentTimeMillis).OrderBy (a => a.At).ToList ()) {
					Alarms.Remove (alarm);
					alarm.Operation.Send ();
				}
				Android.Media.MediaPlayer.Tick ();
			});
		}

		// Components: activities, services and receivers of the app, found by type, Java name or intent filter.
		public static string JavaName (Type t) =>
			t.GetCustomAttribute<Android.Runtime.RegisterAttribute> (false)?.Name.Replace ('/', '.') ?? t.Namespace?.ToLowerInvariant () + "." + t.Name;

		internal static Type Resolve (Intent intent, Type kind)
		{
			if (intent.Component != null)
				return Components.FirstOrDefault (t => kind.IsAssignableFrom (t) && (JavaName (t) == intent.Component.ClassName || t.FullName == intent.Component.ClassName));
			return Components.FirstOrDefault (t => kind.IsAssignableFrom (t) && !t.IsAbstract && t.GetCustomAttributes<IntentFilterAttribute> ().Any (f => Matches (f, intent)));
		}

		static bool Matches (IntentFilterAttribute f, Intent i)
		{
			// Categories and AutoVerify are not consulted here; Android also requires each of the
			// intent's categories to be in the filter, and the DEFAULT category for activities
			// started implicitly.
			if (intentPackageMismatch (i) || !f.Actions.Contains (i.Action))
				return false;
			System.Uri.TryCreate (i.Data?.ToString (), UriKind.Absolute, out var uri);
			if (f.DataScheme == null)
				return i.Data == null;
			return uri != null && f.DataScheme == uri.Scheme && (f.DataHost == null || f.DataHost == uri.Host) && (f.DataPathPrefix == null || uri.AbsolutePath.StartsWith (f.DataPathPrefix));
		}

		static bool intentPackageMismatch (Intent i) => i.Package != null && i.Package != PackageName;

		internal static void StartActivity (Context from, Intent intent, int requestCode = -1)
		{
			var t = Resolve (intent, typeof (Activity));
			var caller = from as Activity;
			if (t == null) {
				// An intent that no activity of the app handles is recorded in ExternalIntents
				// rather than offered to other apps, and nothing is thrown; Android throws
				// ActivityNotFoundException when nothing on the device handles it.
				ExternalIntents.Add (intent);
				if (requestCode >= 0 && caller != null)
					Post (() => caller.OnActivityResult (requestCode, Result.Canceled, null));
				return;
			}
			Post (() => Launch (t, intent));
		}

		static void Launch (Type t, Intent intent)
		{
			var existing = Activities.LastOrDefault (a => a.GetType () == t);
			if (existing != null && t.GetCustomAttribute<ActivityAttribute> ()?.LaunchMode == Android.Content.PM.LaunchMode.SingleTask) {
				foreach (var above in Activities.Skip (Activities.IndexOf (existing) + 1).Reverse ().ToList ())
					Destroy (above);
				existing.OnPause ();
				existing.OnNewIntent (intent);
				existing.OnResume ();
				return;
			}
			var prev = Activities.LastOrDefault ();
			prev?.OnPause ();
			var activity = (Activity) Activator.CreateInstance (t);
			activity.Intent = intent;
			Activities.Add (activity);
			activity.Begin ();
			if (prev != null) {
				prev.OnStop ();
				if (prev.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
					Destroy (prev);
			}
		}

		internal static void Destroy (Activity a)
		{
			var wasTop = Activities.LastOrDefault () == a;
			Activities.Remove (a);
			a.End ();
			if (wasTop && Activities.Count > 0) {
				Activities.Last ().OnRestart ();
				Activities.Last ().OnStart ();
				Activities.Last ().OnResume ();
			}
		}

		internal static Service GetService (Intent intent)
		{
			var t = Resolve (intent, typeof (Service));
			if (t == null)
				return null;
			if (!Services.TryGetValue (t, out var s)) {
				Services [t] = s = (Service) Activator.CreateInstance (t);
				s.OnCreate ();
			}
			return s;
		}

		public static void SendBroadcast (Intent intent)
		{
			foreach (var r in Receivers.Where (r => r.Filter.Actions.Contains (intent.Action)).ToList ())
				Post (() => r.Receiver.OnReceive (r.Context, intent));
			// BroadcastReceiverAttribute.Enabled is not consulted, and implicit broadcasts reach
			// manifest receivers for any action; Android skips disabled receivers and, from API 26
			// on, delivers most implicit broadcasts only to receivers registered at run time.
			var types = intent.Component != null ? new [] { Resolve (intent, typeof (BroadcastReceiver)) }.Where (t => t != null)
				: Components.Where (t => t.IsSubclassOf (typeof (BroadcastReceiver)) && t.GetCustomAttribute<BroadcastReceiverAttribute> () != null
					&& t.GetCustomAttributes<IntentFilterAttribute> ().Any (f => f.Actions.Contains (intent.Action)) && !intentPackageMismatch (intent));
			foreach (var t in types.ToList ())
				Post (() => ((BroadcastReceiver) Activator.CreateInstance (t)).OnReceive (Application, intent));
		}

		public static void SendBroadcast (string action) => SendBroadcast (new Intent (action));

		// Launching: the MainLauncher activity, or any intent as another app (a tapped link) would send it.
		public static void Launch (Intent intent = null)
		{
			var main = Components.First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
			Run (() => Launch (main, intent ?? new Intent (Intent.ActionMain)));
			Pump ();
		}

		public static void Open (string url)
		{
			var intent = new Intent (Intent.ActionView, Android.Net.Uri.Parse (url));
			intent.AddFlags (ActivityFlags.NewTask);
			Run (() => StartActivity (Application, intent));
			Pump ();
		}
	}
}
