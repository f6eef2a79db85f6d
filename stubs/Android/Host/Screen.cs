// Stand-in for the device's touch screen and keys: finds views the user sees, taps, types, presses keys and back, lets a web page navigate, picks dialog buttons, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Media;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
	public static partial class Device
	{
		public static Activity Top => Activities.LastOrDefault ();

		// The views shown: the top activity's window, then the top dialog's view, each only where it and all its parents are visible.
		public static List<View> Visible () => Run (() => Shown (Top?.Window.DecorView)
			.Concat (Shown ((Dialogs.LastOrDefault () as AlertDialog)?.View)).ToList ());

		static IEnumerable<View> Shown (View v) =>
			v == null || v.Visibility != ViewStates.Visible ? Enumerable.Empty<View> () : new [] { v }.Concat (v.Children.SelectMany (Shown));

		// A shown view by id name (Resource.Id), tag, type name, or else its text; the last one drawn when several match.
		public static View Find (string name)
		{
			var shown = Visible ();
			return shown.LastOrDefault (v => v.Id != 0 && NameOf (Ids, v.Id) == name) ?? shown.LastOrDefault (v => v.Tag?.ToString () == name)
				?? shown.LastOrDefault (v => v.GetType ().Name.Equals (name, StringComparison.OrdinalIgnoreCase)) ?? shown.LastOrDefault (v => (v as TextView)?.Text == name);
		}

		// A touch: to the view's touch listener if it has one, else a click on it or the nearest clickable parent.
		public static bool Tap (string name) => Run (() => {
			var v = Find (name) ?? throw new ArgumentException ("No view " + name + " on screen");
			if (v.Touchable)
				return v.DispatchTouch (new MotionEvent (MotionEventActions.Down, 0, 0)) | v.DispatchTouch (new MotionEvent (MotionEventActions.Up, 0, 0));
			while (v != null && !v.Clickable && !(v is Button))
				v = v.Parent as View;
			return v != null && v.Enabled && v.PerformClick ();
		});

		public static void Type (string name, string text) => Run (() => ((TextView) (Find (name) ?? throw new ArgumentException ("No view " + name + " on screen"))).Text = text);

		// The shown web page navigates to url (its links and page messages): the WebViewClient decides, as on a device.
		// The page is the named web view, else the last shown one the app gave a client (the app's page), else the last shown.
		public static bool Page (string url, string name = null) => Run (() => {
			var shown = Visible ().OfType<WebView> ();
			var web = name != null ? Find (name) as WebView : shown.LastOrDefault (w => w.WebViewClient != null) ?? shown.LastOrDefault ();
			web?.Navigate (url);
			return web != null;
		});

		// A pull down on a refreshable view (SwipeRefreshLayout): its spinner shows and its listener is told.
		public static bool Pull (string name) => Run (() => (Find (name) as Android.Support.V4.Widget.SwipeRefreshLayout)?.Pull () ?? false);

		public static bool PickDialog (string label) => Run (() => Dialogs.LastOrDefault ()?.Pick (label) ?? false);

		// Back goes to the shown dialog, else to the activity with focus: the last shown child of the top activity group, else the top activity.
		public static void Back () => Run (() => {
			var dialog = Dialogs.LastOrDefault ();
			if (dialog != null) {
				if (dialog.Cancelable)
					dialog.Cancel ();
				return;
			}
			var shown = Visible ();
			var child = (Top as ActivityGroup)?.LocalActivityManager.Children.Values.Where (c => shown.Contains (c.Window.DecorView)).OrderBy (c => c.Shown).LastOrDefault ();
			(child ?? Top)?.OnBackPressed ();
		});

		public static void ChangeAudioFocus (AudioFocus focusChange) =>
			Run (() => ((AudioManager) Application.GetSystemService (Android.Content.Context.AudioService)).FocusOwner?.OnAudioFocusChange (focusChange));

		public static string Screen () => Run (() => {
			var sb = new StringBuilder ();
			sb.AppendLine ("== " + (Top?.GetType ().Name ?? "(no activity)") + " ==");
			if (Top != null)
				foreach (var line in Describe (Top.Window.DecorView))
					sb.AppendLine (line);
			foreach (var d in Dialogs.ToList ()) {
				sb.AppendLine ("-- dialog --");
				foreach (var line in d.Lines ())
					sb.AppendLine ("  " + line);
			}
			lock (Toasts)
				foreach (var t in Toasts.Where (t => t.Until > Uptime))
					sb.AppendLine ("toast: " + t.Text);
			lock (Notifications)
				foreach (var n in Notifications)
					sb.AppendLine ("notification " + n.Key + ": " + n.Value.Title + " - " + n.Value.Text);
			lock (MediaPlayer.Loaded)
				foreach (var p in MediaPlayer.Loaded)
					sb.AppendLine ("sound: " + p.DataSource + (p.IsPlaying ? " playing" : " paused") + " at " + TimeSpan.FromMilliseconds (p.CurrentPosition).ToString (@"m\:ss") + ", volume " + (int) Math.Round (p.Volume * 100) + "%");
			return sb.ToString ();
		});

		// One line for each shown view that has something to show, indented under the shown views above it.
		internal static IEnumerable<string> Describe (View v, int depth = 0)
		{
			if (v.Visibility != ViewStates.Visible)
				yield break;
			var name = v.Id != 0 ? NameOf (Ids, v.Id) : null;
			var parts = new List<string> ();
			if (v is TextView t && (t.Text != "" || v is EditText)) parts.Add ("\"" + t.Text + "\"");
			if (v is CompoundButton c) parts.Add (c.Checked ? "[x]" : "[ ]");
			if (v is ImageView i && i.Image != null) parts.Add ("image=" + i.Image);
			if (v is WebView w) parts.Add ("page=" + w.Url);
			if (v.BackgroundName?.StartsWith ("@") == true) parts.Add ("background=" + v.BackgroundName);
			if (!v.Enabled) parts.Add ("(disabled)");
			var show = name != null || v.Tag != null || parts.Count > 0;
			if (show) {
				var pad = new string (' ', depth * 2);
				yield return pad + v.GetType ().Name + (name != null ? " #" + name : "") + (v.Tag != null && v.Tag.ToString () != v.Tag.GetType ().ToString () ? " tag=" + v.Tag : "") + (parts.Count > 0 ? " " + string.Join (" ", parts) : "");
				if (v is WebView web) {
					var html = web.Loads.LastOrDefault ()?.Data ?? "";
					foreach (Match m in Regex.Matches (html, "<script[^>]*>\\s*(var .*?)</script>", RegexOptions.Singleline))
						if (!m.Groups [1].Value.Contains ("function"))
							yield return pad + "  var: " + Cut (m.Groups [1].Value);
					lock (web.Scripts)
						foreach (var s in web.Scripts.TakeLast (5))
							yield return pad + "  js: " + Cut (s);
				}
			}
			foreach (var child in v.Children)
				foreach (var line in Describe (child, show ? depth + 1 : depth))
					yield return line;
		}

		static string Cut (string s)
		{
			s = Regex.Replace (s, "\\s+", " ").Trim ();
			return s.Length > 300 ? s.Substring (0, 300) + "..." : s;
		}
	}
}
