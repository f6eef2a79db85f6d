/*
 * Drives the alarm settings panel for a content iterator. OnCreate binds the views and builds an
 * AlarmHelper for the current user. SetContentIterator then loads the stored alarms, seeding one
 * default entry if none exist, and shows the first entry's time, message and on/off state.
 * OnSetTime opens a time picker on mCalendar and refreshes the time label when it closes.
 * OnSaveAndClose writes the form back into that first entry, then saves and schedules the whole
 * list and slides the panel away. OnQuitChallenge asks for confirmation, deletes the iterator
 * through the services layer and navigates to "/1" on success.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

using Android.Support.V4.App;
using Android.Widget;
using Java.Text;
using Java.Util;
using System;
using System.Collections.Generic;
using CydeRio.Core;
using static CydeRio.Core.CydeRio_Services;

namespace BrateLin.Activities
{
	[Activity(Label = "Wake Up!")]
	public class AlarmPanelActivity : FragmentActivity
	{
		protected LinearLayout linearLayoutButtonSave;

		protected TimePickerFragment timePicker;

		protected ToggleButton toggleButtonEnabled;

		protected TextView textViewQuitChallenge;

		protected RelativeLayout relativeLayoutSetTime;

		protected EditText editTextMessage;

		protected TextView textViewTime;

		protected ContentIterator mContentIterator;

		protected Java.Util.Calendar mCalendar;

		protected AlarmReceiver mAlarmReceiver;

		protected AlarmHelper mAlarmHelper;

		/// <summary>
		/// Holds everything LoadAlarms returned; only index 0 is edited here, but the full list is
		/// saved and scheduled, so other entries are written back unchanged.
		/// </summary>
		protected List<AlarmEntry> mAlarmsList;

		protected AlarmEntry mAlarmEntry;

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.AlarmSettingsPanel);

			linearLayoutButtonSave = this.FindViewById<LinearLayout>(Resource.Id.linearLayoutButtonSave);
			toggleButtonEnabled = this.FindViewById<ToggleButton>(Resource.Id.toggleButtonEnabled);
            textViewQuitChallenge = FindViewById<TextView>(Resource.Id.textViewQuitChallenge);
			editTextMessage = this.FindViewById<EditText>(Resource.Id.editTextMessage);
			relativeLayoutSetTime = this.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutSetTime);
			textViewTime = this.FindViewById<TextView>(Resource.Id.textViewTime);

			textViewQuitChallenge.Click += OnQuitChallenge;
			linearLayoutButtonSave.Click += OnSaveAndClose;
			relativeLayoutSetTime.Click += OnSetTime;

			// Initial calendar with a fixed English locale; SetContentIterator replaces it with
			// the chosen entry's AlarmDate.
			mCalendar = Java.Util.Calendar.GetInstance(new Java.Util.Locale("en"));
			mAlarmReceiver = ProjectMainActivity.PINSTANCE.alarmReceiver;
			mAlarmHelper = new AlarmHelper(CydeRio_App.INSTANCE.currentUser);
		}

		public void UpdateTime()
		{
			// Twelve-hour format with AM/PM, so a calendar at 19:05 shows as "7:05 PM".
			SimpleDateFormat tSDF = new SimpleDateFormat("h:mm a");
			textViewTime.Text = tSDF.Format(mCalendar.Time);
		}

		public void OnSetTime(object sender, EventArgs e)
		{
			// Opening the picker switches the toggle on, so saving stores the alarm enabled unless
			// the user turns it off again.
			toggleButtonEnabled.Checked = true;
			timePicker = new TimePickerFragment();
			timePicker.SetCalendar(mCalendar, () => {
				UpdateTime();
			});

			timePicker.Show(FragmentManager, "timePicker");
		}

		/// <summary>
		/// Must run after OnCreate, since it uses mAlarmHelper and the bound views. When storage
		/// holds no alarms, one entry with TurnAllOnOrOff(true) and IsOn set is saved and the list
		/// is reloaded, so index 0 exists afterwards.
		/// </summary>
		public void SetContentIterator(ContentIterator aIterator)
		{
			mContentIterator = aIterator;
			mAlarmsList = mAlarmHelper.LoadAlarms();

			if (mAlarmsList.Count == 0)
			{
				AlarmEntry ae = new AlarmEntry("Tap to read today's track");
				ae.TurnAllOnOrOff(true);
				ae.Action = "Go";
				ae.IsOn = true;

				mAlarmHelper.SaveAlarms(new List<AlarmEntry> { ae });
				mAlarmsList = mAlarmHelper.LoadAlarms();
			}

			// The entry's Url is rebuilt from the iterator Id on every call, so the stored alarm
			// always points at the iterator passed in.
			string tURL = "/12/I Am A Placeholder/" + mContentIterator.Id;

			mAlarmEntry = mAlarmsList[0];
			mAlarmEntry.Url = tURL;
			mCalendar = mAlarmEntry.AlarmDate;

			CydeRio_Services.INSTANCE.ResetPageStates();

			UpdateTime();

			editTextMessage.Text = mAlarmEntry.Body;
			toggleButtonEnabled.Checked = mAlarmEntry.IsOn;
		}


		public override void OnBackPressed()
		{
			// Hides the panel, then hands Back to the hosting activity; this relies on Parent
			// being set, which holds only when this activity is embedded in another.
			MainActivity.INSTANCE.HidePanel(FindViewById<View>(Resource.Id.contentPlaceHolder));
            base.Parent.OnBackPressed();
        }


        private void OnSaveAndClose(object sender, EventArgs e)
		{
			// Hour and minute are read back from the entry's AlarmDate and reapplied through
			// SetHourAndMinute before the form fields are copied in.
			int tHour = mAlarmEntry.AlarmDate.Get(CalendarField.HourOfDay);
			int tMin = mAlarmEntry.AlarmDate.Get(CalendarField.Minute);

			mAlarmEntry.SetHourAndMinute(tHour,tMin);

			mAlarmEntry.Body = editTextMessage.Text;
			mAlarmEntry.IsOn = toggleButtonEnabled.Checked;

			// The list is persisted first and then scheduled from that same list, with true passed
			// through to SetAlarms.
			mAlarmHelper.SaveAlarms(mAlarmsList);

			mAlarmHelper.SetAlarms(mAlarmsList, MainActivity.INSTANCE, true);

			//Hide keaboard
			InputMethodManager tIMM = (InputMethodManager)GetSystemService(Service.InputMethodService);
			tIMM.HideSoftInputFromWindow(editTextMessage.ApplicationWindowToken, HideSoftInputFlags.NotAlways);

			ProjectMainActivity.PINSTANCE.HidePanel(FindViewById<View>(Resource.Id.contentPlaceHolder), ProjectMainActivity.PINSTANCE.slideDown);
		}


        private void OnQuitChallenge(object sender, EventArgs e)
        {
            AlertDialog.Builder tBuilder = new AlertDialog.Builder(this);
			tBuilder.SetTitle("Are you sure you want to quit this track?  All progress will be lost.");
			tBuilder.SetCancelable(true);
			tBuilder.SetNegativeButton("No", delegate { });

			// Only Yes acts: it shows a loading panel and requests the iterator's deletion, with
			// OnIteratorQuit and OnIteratorQuit_Fail as the two outcomes.
			tBuilder.SetPositiveButton("Yes", delegate {
				CydeRio_App.INSTANCE.ShowLoadingPanel("Loading");
				// Unregister iterator
				CydeRio_Services.INSTANCE.DeleteIterator(mContentIterator.Id, mContentIterator.IteratorType, mContentIterator.LinkedContent.Id, OnIteratorQuit, OnIteratorQuit_Fail);
			});


			tBuilder.Create().Show();
        }

		/// <summary>
		/// On success, action 0 of the linked content is marked incomplete, the loading panel is
		/// hidden, and the app navigates to "/1" before this panel closes.
		/// </summary>
		private void OnIteratorQuit(string aSuccess)
		{
			mContentIterator.LinkedContent.GetActionById(0).UnComplete(mContentIterator.LinkedContent.Id);

			CydeRio_App.INSTANCE.HideLoadingPanel();
			CydeRio_App.INSTANCE.NavigateToUrl("/1");
			MainActivity.INSTANCE.HidePanel(FindViewById<View>(Resource.Id.contentPlaceHolder));
		}

		/// <summary>
		/// On failure the user stays on the panel: the reason replaces the loading text, and
		/// HideLoadingPanel is called with 1000 instead of hiding at once.
		/// </summary>
		private void OnIteratorQuit_Fail(string aReason)
		{
			CydeRio_App.INSTANCE.ChangeLoadingPanel(aReason);
			CydeRio_App.INSTANCE.HideLoadingPanel(1000);
		}
	}
}
