/*
 * Handles an alarm broadcast. OnReceive rebuilds an AlarmEntry from the JSON in the intent's
 * notification_json extra and checks today's day of the week to decide whether to fire the entry
 * now or only move it forward. FireAlarm holds a partial wake lock while it does three things: it
 * shows a toast, posts a status-bar notification that reopens ProjectMainActivity with the alarm's
 * url, body and JSON, and asks the running activity, if there is one, for a popup. After firing, a
 * repeating entry (AreAllOff false) is moved one day ahead through AlarmHelper, and the stored
 * alarm list is saved again.
 */
using System;

using Android.App;
using Android.Content;
using Android.Media;
using Android.Util;
using Android.OS;
using Android.Widget;
using CydeRio.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Java.Util;
using Android.Runtime;

namespace BrateLin
{
    /// <summary>
    /// The receiver is enabled and declares no intent filter, so it is reached only by intents that
    /// name it directly.
    /// </summary>
    [BroadcastReceiver(Enabled = true)]
    public class AlarmReceiver : BroadcastReceiver
    {
        protected ProjectMainActivity mActivity;
        public static bool IS_APP_LAUNCHED;
        public static MediaPlayer mMediaPlayer;
        public static AlarmEntry LASTALARMENTRY;
        

        public AlarmReceiver()
        {
        }

        public void SetContext(ProjectMainActivity aActivity)
        {
            mActivity = aActivity;
        }

        /// <summary>
        /// Loads the stored alarm list through AlarmHelper and passes it straight back to
        /// SaveAlarms; this method does not change it.
        /// </summary>
        public void ResetAlarms()
        {
            AlarmHelper mAlarmHelper = new AlarmHelper();
            System.Collections.Generic.List<AlarmEntry> mAlarmEntries = mAlarmHelper.LoadAlarms();

            mAlarmHelper.SaveAlarms(mAlarmEntries);
        }

        public void RescheduleAlarmEntry(AlarmEntry aAlarm, Context context, int aRequestCode)
        {
            // Adding 1 to the day-of-week field moves AlarmDate forward one calendar day at the
            // same time of day. OnReceive then tests that new day against ActiveDays.
            aAlarm.AlarmDate.Add(CalendarField.DayOfWeek, 1);
            AlarmHelper mAlarmHelper = new AlarmHelper();
            mAlarmHelper.ScheduleAlarm(aAlarm, context, aAlarm.RequestCode, true);
        }

        public void FireAlarm(AlarmEntry aAlarm, Context context, int aRequestCode)
        {
            PowerManager mPowerManager = context.GetSystemService(Context.PowerService) as PowerManager;
            // The partial wake lock keeps the CPU awake while the notification is built. It is
            // released only after the popup call.
            PowerManager.WakeLock mWakeLock = mPowerManager.NewWakeLock(WakeLockFlags.Partial, "NotificationReceiver");
            mWakeLock.Acquire();

            Intent intent1 = new Intent(context, typeof(ProjectMainActivity));
            intent1.PutExtra("notification_url", aAlarm.Url);
            intent1.PutExtra("notification_message", aAlarm.Body);
            // These extra names match the ones OnReceive reads, and notification_json carries the
            // whole entry as compact JSON.
            intent1.PutExtra("notification_json", aAlarm.ToJson().ToString(Newtonsoft.Json.Formatting.None));

            // The `?? ""` gives the toast empty text instead of null when Body is missing.
            Toast toast = Toast.MakeText(context, aAlarm.Body ?? "", ToastLength.Long);
            toast.Show();

            string mTitle = "Catalyst";
            string mMessage = aAlarm.Body;

            NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            Android.App.Notification mNotification = new Android.App.Notification(Resource.Drawable.ic_notification, mTitle);
            mNotification.Flags = NotificationFlags.AutoCancel;
            // Request code 999 with UpdateCurrent makes every alarm share one PendingIntent, and
            // its extras are replaced by those of the latest alarm.
            PendingIntent mPendingIntent = PendingIntent.GetActivity(context, 999, intent1, PendingIntentFlags.UpdateCurrent);
            mNotification.SetLatestEventInfo(context, mTitle, mMessage, mPendingIntent);
            mNotification.Sound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
            // Notification id 0 replaces any notification posted earlier with that id.
            notificationManager.Notify(0, mNotification);

            // The popup appears only when an activity instance is registered; otherwise the
            // notification and toast are the only prompts.
            if (ProjectMainActivity.PINSTANCE != null)
            {
                ProjectMainActivity.PINSTANCE.OnShowMessagePopup(null, aAlarm.Body, "View", "Not Now", aAlarm.Url);
            }
            mWakeLock.Release();
            
            // An entry with AreAllOff true is not rescheduled, so it fires only once.
            if (!aAlarm.AreAllOff())
            {
                RescheduleAlarmEntry(aAlarm, context, aAlarm.RequestCode);
                ResetAlarms();
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            string mAlarmData = intent.GetStringExtra("notification_json");
            // An intent without the JSON extra is ignored.
            if (mAlarmData == null)
            {
                return;
            }
            AlarmEntry mAlarmEntry = new AlarmEntry(JToken.Parse(mAlarmData));
            // Java's DAY_OF_WEEK runs from 1 (Sunday) to 7 (Saturday), so subtracting 1 gives an
            // ActiveDays index from 0 to 6. For example, on a Wednesday 4 - 1 = 3.
            int mDayOfWeek = Calendar.GetInstance(new Locale("en")).Get(CalendarField.DayOfWeek) - 1;
            // An entry with AreAllOff true fires on any day. Any other entry fires only on an
            // active day; on other days it is moved a day ahead, so it is checked again tomorrow.
            if ((mAlarmEntry.AreAllOff()) || (mAlarmEntry.ActiveDays[mDayOfWeek]))
            {
                FireAlarm(mAlarmEntry, context, mAlarmEntry.RequestCode);
            }
            else
            {
                if (!mAlarmEntry.ActiveDays[mDayOfWeek])
                {
                    RescheduleAlarmEntry(mAlarmEntry, context, mAlarmEntry.RequestCode);
                }

            }
        }
    }
}
