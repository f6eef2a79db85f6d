using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Preferences;
using BrateLin;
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

		protected JObject LoadUserData()
		{
			string lData = PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString("user_data", "NONE");
			return lData == "NONE" ? new JObject() : JObject.Parse(lData);
		}

		public List<AlarmEntry> LoadAlarms()
		{
			List<AlarmEntry> lAlarms = new List<AlarmEntry>();
			JObject lUserData = LoadUserData();

			if (lUserData["alarms"] != null)
			{
				foreach (JToken lItem in lUserData["alarms"])
				{
					lAlarms.Add(new AlarmEntry(lItem));
				}
			}
			return lAlarms;
		}

		public void SaveAlarms(List<AlarmEntry> aAlarms)
		{
			JObject lUserData = LoadUserData();
			lUserData["alarms"] = new JArray(aAlarms.Select((AlarmEntry aAlarm) => aAlarm.ToJson()));

			PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutString("user_data", lUserData.ToString(Formatting.None)).Commit();
		}

		// Sets the alarm to broadcast its JSON to AlarmReceiver at its AlarmDate; aCancelPrevious
		// first removes what was scheduled under aRequestCode (so an alarm turned off stops).
		public void ScheduleAlarm(AlarmEntry aAlarm, Context aContext, int aRequestCode, bool aCancelPrevious)
		{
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
