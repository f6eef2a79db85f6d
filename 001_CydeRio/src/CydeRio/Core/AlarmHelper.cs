using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using BrateLin;
using Java.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	// Keeps the alarms in the "user_data" preference as {"alarms": [...]} (where
	// AlarmReschedulerBroadcastReceiver reads them) and schedules them with AlarmManager.
	public class AlarmHelper
	{
		protected User mUser;

		public AlarmHelper(User aUser = null)
		{
			mUser = aUser;
		}

		public List<AlarmEntry> LoadAlarms()
		{
			List<AlarmEntry> lAlarms = new List<AlarmEntry>();
			JToken lStored = CydeRio_App.GetPrefData("alarms");

			if (lStored != null)
			{
				foreach (JToken lItem in lStored)
				{
					lAlarms.Add(new AlarmEntry(lItem));
				}
			}
			return lAlarms;
		}

		public void SaveAlarms(List<AlarmEntry> aAlarms)
		{
			CydeRio_App.SetPrefData("alarms", new JArray(aAlarms.Select((AlarmEntry aAlarm) => aAlarm.ToJson())));
		}

		// Sets the alarm to broadcast its JSON to AlarmReceiver at its AlarmDate (a repeating one whose
		// time has passed, at its next time of day); aCancelPrevious first removes what was
		// scheduled under aRequestCode (so an alarm turned off stops).
		public void ScheduleAlarm(AlarmEntry aAlarm, Context aContext, int aRequestCode, bool aCancelPrevious)
		{
			if (!aAlarm.AreAllOff() && aAlarm.AlarmDate.TimeInMillis <= Calendar.GetInstance(new Locale("en")).TimeInMillis)
			{
				aAlarm.SetHourAndMinute(aAlarm.AlarmDate.Get(CalendarField.HourOfDay), aAlarm.AlarmDate.Get(CalendarField.Minute));
			}

			Intent lIntent = new Intent(aContext, typeof(AlarmReceiver));
			lIntent.PutExtra("notification_json", aAlarm.ToJson().ToString(Formatting.None));
			PendingIntent lPendingIntent = PendingIntent.GetBroadcast(aContext, aRequestCode, lIntent, PendingIntentFlags.UpdateCurrent);
			AlarmManager lAlarmManager = aContext.GetSystemService(Context.AlarmService) as AlarmManager;

			if (aCancelPrevious)
			{
				lAlarmManager.Cancel(lPendingIntent);
			}

			if (aAlarm.IsOn)
			{
				lAlarmManager.Set(AlarmType.RtcWakeup, aAlarm.AlarmDate.TimeInMillis, lPendingIntent);
			}
		}

		public void SetAlarms(List<AlarmEntry> aAlarms, Context aContext, bool aCancelPrevious)
		{
			foreach (AlarmEntry lAlarm in aAlarms)
			{
				ScheduleAlarm(lAlarm, aContext, lAlarm.RequestCode, aCancelPrevious);
			}
		}
	}
}
