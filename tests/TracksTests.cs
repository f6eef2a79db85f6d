// A track, its reminder settings, a reminder firing (and being set again after boot), the help screens, the
// device registered for pushes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using CydeRio.Core;
using DeviceHost;
using Newtonsoft.Json.Linq;
using Xunit;
using R = BrateLin.Resource;

namespace Tests
{
	/// <summary>
	/// Exercises a track panel, its reminder settings and the alarms those settings schedule on the
	/// simulated device, along with the first-start help screens and push registration after login.
	/// Reminders are either saved through the settings panel or stored directly with AlarmHelper,
	/// and they are then scheduled by broadcasting TIME_SET or BOOT_COMPLETED. Device.Advance moves
	/// device time, and Device.Pump runs what falls due. Times cross between Unix milliseconds, as
	/// alarms store them, and local DateTime through Local and Millis. The server lock guards
	/// Server's collections while the app may be using them.
	/// </summary>
	public class TracksTests : AppTest
	{
		/// <summary>
		/// A page button action that navigates to the track route /13/1.
		/// </summary>
		const string Track = "page cyderio://button_action?action=navigate_to_url&url=/13/1";

		static DateTime Local (long aMillis) => DateTimeOffset.FromUnixTimeMilliseconds (aMillis).LocalDateTime;
		static long Millis (DateTime aLocal) => new DateTimeOffset (aLocal).ToUnixTimeMilliseconds ();
		static List<AlarmEntry> Stored () => Device.Run (() => new AlarmHelper ().LoadAlarms ());
		static string Url () => CydeRio_App.INSTANCE.lastFullUrl;

		// The track panel's views by tag (the bottom bar uses the same tags).
		T Panel<T> (int aTag) where T : View => Find<View> ("pageContainer")?.FindViewWithTag (aTag.ToString ()) as T;

		void OpenTrack ()
		{
			LaunchHome ();
			Run (Track);
			// The track title in panel tag 10 marks the panel as loaded.
			Assert.True (Wait (() => Panel<TextView> (10)?.Text == "Five Days Of Prayer"));
		}

		// The track's settings button, a time picked, a message, saved.
		void SaveReminder ()
		{
			OpenTrack ();
			// Tag 60 is the track's settings button.
			Run ("tap 60");
			Run ("tap relativeLayoutSetTime");
			Run ("dialog 7:30");
			Run ("type editTextMessage Pray now");
			Run ("tap linearLayoutButtonSave");
		}

		// Stores reminders as the settings panel does and has the device's time set, which schedules them.
		void StoreAndSchedule (params AlarmEntry [] aEntries)
		{
			Device.Run (() => new AlarmHelper ().SaveAlarms (aEntries.ToList ()));
			// The TIME_SET broadcast makes the app schedule whatever is stored, so Device.Alarms
			// then reflects the entries.
			Run ("broadcast android.intent.action.TIME_SET");
		}

		static AlarmEntry Entry (DateTime aAt, bool aAllDays)
		{
			// Entries are on and point at the track. TurnAllOnOrOff decides whether every day is
			// active or none is.
			var lEntry = new AlarmEntry ("Pray now") { IsOn = true, Url = "/13/1" };
			lEntry.TurnAllOnOrOff (aAllDays);
			lEntry.AlarmDate.TimeInMillis = Millis (aAt);
			return lEntry;
		}

		[Fact]
		public void TrackShowsProgressAndOpensOnlyReachedItems ()
		{
			OpenTrack ();

			Assert.Equal ("Pray for your marriage for five days.", Panel<TextView> (20).Text);
			// The progress bar is drawn by scaling its width, checked to three decimals.
			Assert.Equal (0.4f, Panel<LinearLayout> (30).ScaleX, 3);
			var lList = Panel<ListView> (50);
			Assert.Equal (new [] { "Day 1: Begin", "Day 2: Listen", "Day 3: Forgive", "Day 4: Hope", "Day 5: Rest" },
				Enumerable.Range (0, lList.ChildCount).Select (i => lList.GetChildAt (i).FindViewById<TextView> (R.Id.cell_content_name).Text));

			// Day 3 is not reached yet, so clicking it leaves the url at /13/1.
			Device.Run (() => lList.GetChildAt (2).PerformClick ());
			Device.Pump ();
			Assert.Equal ("/13/1", Url ());

			// Day 2 is reached, so it opens content 52 in web view 999 and extends the url to
			// /13/1/2.
			Device.Run (() => lList.GetChildAt (1).PerformClick ());
			Assert.True (Wait (() => Find<WebView> ("999")?.Loads.Any (l => l.Data.Contains ("\"content_id\": 52,")) == true));
			Assert.Equal ("/13/1/2", Url ());
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void ReminderSettingsSaveScheduleAndQuitTheTrack ()
		{
			OpenTrack ();
			Run ("tap 60");

			// Opening the settings already stores one default entry that is on for every day.
			var lDefault = Assert.Single (Stored ());
			Assert.Equal ("Tap to read today's track", Find<EditText> ("editTextMessage").Text);
			Assert.True (lDefault.IsOn && lDefault.ActiveDays.All (d => d));
			Assert.Equal (Local (lDefault.AlarmDate.TimeInMillis).ToString ("h:mm tt", System.Globalization.CultureInfo.InvariantCulture), Find<TextView> ("textViewTime").Text);

			Run ("tap toggleButtonEnabled");
			Run ("tap relativeLayoutSetTime");
			// Opening the time picker leaves the toggle checked even though it was tapped just
			// before.
			Assert.True (Find<ToggleButton> ("toggleButtonEnabled").Checked);
			Run ("dialog 7:30");
			Assert.Equal ("7:30 AM", Find<TextView> ("textViewTime").Text);
			Run ("type editTextMessage Pray now");
			Run ("tap linearLayoutButtonSave");

			Assert.Null (Find<View> ("contentPlaceHolder"));
			var lSaved = Assert.Single (Stored ());
			// Saving keeps the default's request code and stores the placeholder url, not the
			// track route.
			Assert.Equal (("Pray now", "/12/I Am A Placeholder/1", lDefault.RequestCode), (lSaved.Body, lSaved.Url, lSaved.RequestCode));
			var lAlarm = Assert.Single (Device.Alarms);
			Assert.Equal (lSaved.AlarmDate.TimeInMillis, lAlarm.At);
			Assert.Equal (new TimeSpan (7, 30, 0), Local (lAlarm.At).TimeOfDay);
			// The alarm falls at the next 7:30, within one day of now.
			Assert.InRange (Local (lAlarm.At), Device.Now, Device.Now.AddDays (1));
			Assert.Equal ("Pray now", (string) JToken.Parse (lAlarm.Operation.Intent.GetStringExtra ("notification_json")) ["body"]);

			Run ("tap 60");
			Run ("tap textViewQuitChallenge");
			Run ("dialog Yes");
			// A successful quit empties the server's iterators, navigates to /1 and closes the
			// panel.
			Assert.Empty (Server.Iterators);
			Assert.Equal ("/1", Url ());
			Assert.Null (Find<View> ("contentPlaceHolder"));
		}

		[Fact]
		public void ReminderTurnedOffIsCancelledAndAFailedQuitShowsItsReason ()
		{
			SaveReminder ();
			Assert.Single (Device.Alarms);

			Run ("tap 60");
			Run ("tap toggleButtonEnabled");
			Run ("tap linearLayoutButtonSave");
			Assert.False (Assert.Single (Stored ()).IsOn);
			Assert.Empty (Device.Alarms);

			// With the iterators cleared under the server lock, the quit fails and shows "Track
			// not found", which clears after three seconds while the panel stays open.
			lock (Server)
				Server.Iterators.Clear ();
			Run ("tap 60");
			Run ("tap textViewQuitChallenge");
			Device.PickDialog ("Yes");
			Assert.True (Wait (() => Find<TextView> ("tv_message")?.Text == "Track not found"));
			Run ("clock +3s");
			Assert.Null (Find<TextView> ("tv_message"));
			Assert.NotNull (Find<View> ("contentPlaceHolder"));
			Assert.Equal ("/13/1", Url ());
		}

		[Fact]
		public void ReminderFiresWithToastNotificationAndPopup ()
		{
			SaveReminder ();
			var lAt = Assert.Single (Device.Alarms).At;

			Run ("clock +1d");

			Assert.Contains (Device.Toasts, t => t.Text == "Pray now");
			Assert.Equal (("Catalyst", "Pray now"), (Device.Notifications [0].Title, Device.Notifications [0].Text));
			Assert.Equal ("/12/I Am A Placeholder/1", Device.Notifications [0].ContentIntent.Intent.GetStringExtra ("notification_url"));
			Assert.Equal ("Pray now", ((Android.App.AlertDialog) Assert.Single (Device.Dialogs)).Message);
			// Firing re-arms the alarm exactly one day later.
			Assert.Equal (Local (lAt).AddDays (1), Local (Assert.Single (Device.Alarms).At));

			Run ("dialog View");
			Assert.Equal ("/12/I Am A Placeholder/1", Url ());
			Assert.Empty (Device.Errors);
		}

		// A one-off (no day on): fires once; a day that is off: only moved to the next day.
		[Theory]
		[InlineData (false, false, true, false)]
		[InlineData (true, true, false, true)]
		public void ReminderFiresOnActiveDaysAndRepeatsTheNextDay (bool aDays, bool aTodayOff, bool aFires, bool aRepeats)
		{
			Launch ();
			// The reminder is set for noon tomorrow.
			var lAt = Device.Now.Date.AddDays (1).AddHours (12);
			var lEntry = Entry (lAt, aDays);
			if (aTodayOff)
				lEntry.ActiveDays [(int) lAt.DayOfWeek] = false;
			StoreAndSchedule (lEntry);
			Assert.Equal (Millis (lAt), Assert.Single (Device.Alarms).At);

			Device.Advance (lAt.AddMinutes (1) - Device.Now);
			Device.Pump ();

			Assert.Equal (aFires, Device.Toasts.Any (t => t.Text == "Pray now"));
			Assert.Equal (aFires, Device.Notifications.ContainsKey (0));
			// A one-off fires and is not re-armed. An all-days reminder on a day switched off does
			// not fire and moves to the next day.
			Assert.Equal (aRepeats ? new [] { lAt.AddDays (1) } : new DateTime [0], Device.Alarms.Select (a => Local (a.At)));
		}

		// A daily reminder whose stored time has passed (the settings panel's default has no url) is set at its next
		// time of day, and its View then does nothing.
		[Fact]
		public void RemindersAreScheduledAgainAfterBootAndAPastOneOffIsTurnedOff ()
		{
			Launch ();
			var lNext = Device.Now.AddHours (2);
			// lNext is cut to a whole minute so it can equal the rescheduled alarm time exactly.
			lNext = lNext.AddTicks (-(lNext.Ticks % TimeSpan.TicksPerMinute));
			var lDaily = Entry (lNext.AddDays (-2), true);
			lDaily.Url = null;
			var lPast = Entry (Device.Now.AddHours (-1), false);
			StoreAndSchedule (lDaily, lPast);
			// Clearing the alarms leaves only what the boot broadcast schedules.
			Device.Alarms.Clear ();

			Run ("broadcast android.intent.action.BOOT_COMPLETED");

			// Only the daily reminder is re-armed at its next time of day, and the past one-off
			// gets no alarm.
			Assert.Equal (lNext, Local (Assert.Single (Device.Alarms).At));
			Run ("clock +1m");
			// Nothing fires within the first minute.
			Assert.Empty (Device.Dialogs);
			Device.Advance (lNext - Device.Now);
			Device.Pump ();
			Run ("dialog View");
			// View on a url-less reminder only closes the dialog.
			Assert.Empty (Device.Dialogs);
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void HelpScreensShowOnFirstStartOneAfterAnother ()
		{
			Launch ();
			for (int i = 1; i <= 5; i++) {
				// Each tap on the help container moves to the next of five intro images, and the
				// panel is gone after the fifth.
				Assert.Equal ("@drawable/Intro_" + i, Find<ImageView> ("imageBackground").Image);
				Run ("tap helpContainer");
			}
			Assert.Null (Find<View> ("myPanel"));

			// A second host on the same data directory acts as a later start, which goes straight
			// to the bottom bar with no help.
			using (var lAgain = new Host (Device.DataDir)) {
				lAgain.Launch ();
				Device.Pump ();
				Assert.NotNull (Find<View> ("bottomNavRoot"));
				Assert.Null (Find<View> ("helpContainer"));
			}
		}

		[Fact]
		public void HelpCloseButtonEndsTheFlow ()
		{
			Launch ();
			Run ("tap helpContainer");
			// The close button on the second help screen ends the flow early.
			Device.Run (() => Find<View> ("myPanel").FindViewById<Button> (R.Id.closeButton).PerformClick ());
			Device.Pump ();
			Assert.Null (Find<View> ("myPanel"));
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void LoginRegistersTheDeviceForPushes ()
		{
			LaunchHome ();
			LogIn ();
			Assert.True (Wait (() => { lock (Server) return Server.Devices.Any (d => d.User == 1); }));
			var lDevice = Server.Devices.Single (d => d.User == 1);
			// The registered device carries the push manager's current token and hwid.
			Assert.Equal ((SolnetraSdk.PushManager.Token, SolnetraSdk.PushManager.Hwid), (lDevice.Token, lDevice.Hwid));
			Assert.False (string.IsNullOrEmpty (lDevice.Token));
			Assert.Empty (Device.Errors);
		}
	}
}
