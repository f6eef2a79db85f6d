// Stand-in for Android.App's dialogs, notifications, pending intents and alarms: dialogs and notifications are recorded on the device (buttons and items pickable), alarms kept against the host clock.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.App
{
	public class Dialog : Java.Lang.Object
	{
		public Dialog (Context context) { Context = context; }
		public Context Context { get; }
		public bool IsShowing { get; private set; }
		public bool Cancelable { get; set; } = true;

		public virtual void Show ()
		{
			lock (Device.Dialogs)
				if (!IsShowing) {
					IsShowing = true;
					Device.Dialogs.Add (this);
				}
		}

		public void Dismiss ()
		{
			lock (Device.Dialogs) {
				IsShowing = false;
				Device.Dialogs.Remove (this);
			}
		}

		public void Cancel () => Dismiss ();

		internal virtual IEnumerable<string> Lines () => Enumerable.Empty<string> ();
		internal virtual bool Pick (string label) => false;
	}

	public class AlertDialog : Dialog
	{
		internal AlertDialog (Context context) : base (context) { }

		public string Title { get; internal set; }
		public string Message { get; internal set; }
		public string [] Items { get; internal set; }
		public View View { get; internal set; }
		internal EventHandler<DialogClickEventArgs> ItemClick;
		internal readonly List<(string Label, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons = new List<(string, int, EventHandler<DialogClickEventArgs>)> ();

		internal override IEnumerable<string> Lines ()
		{
			if (Title != null) yield return "title: " + Title;
			if (Message != null) yield return "message: " + Message;
			foreach (var item in Items ?? new string [0]) yield return "item: " + item;
			if (View != null) foreach (var line in Device.Describe (View)) yield return line;
			foreach (var b in Buttons) yield return "button: " + b.Label;
		}

		internal override bool Pick (string label)
		{
			var i = Array.FindIndex (Items ?? new string [0], s => string.Equals (s, label, StringComparison.OrdinalIgnoreCase));
			var b = Buttons.FirstOrDefault (x => string.Equals (x.Label, label, StringComparison.OrdinalIgnoreCase));
			if (i < 0 && b.Label == null)
				return false;
			if (i >= 0) ItemClick?.Invoke (this, new DialogClickEventArgs (i)); else b.Handler?.Invoke (this, new DialogClickEventArgs (b.Which));
			Dismiss ();
			return true;
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;
			public Builder (Context context) { dialog = new AlertDialog (context); }
			public Builder SetTitle (string title) { dialog.Title = title; return this; }
			public Builder SetMessage (string message) { dialog.Message = message; return this; }
			public Builder SetView (View view) { dialog.View = view; return this; }
			public Builder SetCancelable (bool cancelable) { dialog.Cancelable = cancelable; return this; }
			public Builder SetItems (string [] items, EventHandler<DialogClickEventArgs> handler) { dialog.Items = items; dialog.ItemClick = handler; return this; }
			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (text, -1, handler);
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (text, -2, handler);
			Builder Button (string text, int which, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons.Add ((text, which, handler)); return this; }
			/// <summary>
			/// Android's Builder.create builds a new dialog on each call; here Create and Show hand
			/// back the one dialog made in the constructor, so a builder shown twice shows the same
			/// instance.
			/// </summary>
			public AlertDialog Create () => dialog;
			public AlertDialog Show () { dialog.Show (); return dialog; }
		}
	}

	// Picking "OK" sets the shown time; picking a time ("7:30", "19:05") sets that time.
	public class TimePickerDialog : AlertDialog
	{
		readonly IOnTimeSetListener listener;
		readonly TimePicker picker;

		/// <summary>
		/// is24HourView is ignored here, while Android's dialog uses it to choose between a 12-hour
		/// and a 24-hour clock.
		/// </summary>
		public TimePickerDialog (Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base (context)
		{
			this.listener = listener;
			picker = new TimePicker (context) { Hour = hourOfDay, Minute = minute };
			Title = "time: " + hourOfDay + ":" + minute.ToString ("00");
			Buttons.Add (("OK", -1, (s, e) => listener.OnTimeSet (picker, picker.Hour, picker.Minute)));
			Buttons.Add (("Cancel", -2, null));
		}

		internal override bool Pick (string label)
		{
			if (TimeSpan.TryParse (label, out var t) && label.Contains (':')) {
				picker.Hour = t.Hours;
				picker.Minute = t.Minutes;
				label = "OK";
			}
			return base.Pick (label);
		}

		public interface IOnTimeSetListener : Android.Runtime.IJavaObject
		{
			void OnTimeSet (TimePicker view, int hourOfDay, int minute);
		}
	}

	[Flags]
	public enum NotificationFlags { AutoCancel = 16 }

	public class Notification : Java.Lang.Object
	{
		/// <summary>
		/// tickerText is dropped here; Android's Notification keeps it as the ticker text.
		/// </summary>
		public Notification (int icon, string tickerText) { Icon = icon; }
		public int Icon { get; set; }
		public string Title { get; set; }
		public string Text { get; set; }
		public PendingIntent ContentIntent { get; set; }
		public NotificationFlags Flags { get; set; }
		public Android.Net.Uri Sound { get; set; }

		public void SetLatestEventInfo (Context context, string contentTitle, string contentText, PendingIntent contentIntent)
		{
			Title = contentTitle;
			Text = contentText;
			ContentIntent = contentIntent;
		}
	}

	public class NotificationManager : Java.Lang.Object
	{
		public void Notify (int id, Notification notification) { lock (Device.Notifications) Device.Notifications [id] = notification; }
	}

	[Flags]
	public enum PendingIntentFlags { UpdateCurrent = 134217728 }

	// The system keeps one PendingIntent for each (kind, request code, intent filter-equality); UpdateCurrent replaces its extras.
	public sealed class PendingIntent : Java.Lang.Object
	{
		static readonly List<PendingIntent> live = new List<PendingIntent> ();
		bool broadcast;
		Context context;
		int requestCode;

		public Intent Intent { get; private set; }

		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get (true, context, requestCode, intent, flags);
		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get (false, context, requestCode, intent, flags);

		static PendingIntent Get (bool broadcast, Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			lock (live) {
				var p = live.FirstOrDefault (x => x.broadcast == broadcast && x.requestCode == requestCode && x.Intent.FilterEquals (intent));
				if (p == null)
					live.Add (p = new PendingIntent { broadcast = broadcast, context = context, requestCode = requestCode, Intent = intent });
				else if (flags.HasFlag (PendingIntentFlags.UpdateCurrent))
					p.Intent = intent;
				return p;
			}
		}

		public void Send ()
		{
			if (broadcast)
				Device.SendBroadcast (Intent);
			else
				Device.StartActivity (context, Intent);
		}

	}

	public enum AlarmType { RtcWakeup = 0 }

	public class AlarmManager : Java.Lang.Object
	{
		/// <summary>
		/// type is ignored and triggerAtMillis is always compared with wall-clock time; here the
		/// alarm fires as soon as Advance passes it, while Android lets set() deliver later than
		/// asked from API 19 on.
		/// </summary>
		public void Set (AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			Cancel (operation);
			Device.Alarms.Add (new Alarm { At = triggerAtMillis, Operation = operation });
		}

		public void Cancel (PendingIntent operation) => Device.Alarms.RemoveAll (a => a.Operation == operation);
	}
}
