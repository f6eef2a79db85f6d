/*
 * Rebuilds the stored alarm schedule when the device finishes booting or when its clock or time
 * zone changes. SetNewAlarm reads the JSON saved under user_data in the default shared preferences
 * and turns each item of its alarms array into an AlarmEntry. It switches off one-shot entries
 * whose time has already passed, then hands the whole list to AlarmHelper.SetAlarms.
 */
using System.Collections.Generic;
using System;

using Android.App;
using Android.Content;
using CydeRio.Core;
using Newtonsoft.Json.Linq;
using Android.Preferences;
using Newtonsoft.Json;
using Java.Util;
using Android.Runtime;

namespace BrateLin
{
	[BroadcastReceiver]
	[IntentFilter(new string[] { "android.intent.action.BOOT_COMPLETED", "android.intent.action.TIMEZONE_CHANGED", "android.intent.action.TIME_SET" })]
	public class AlarmReschedulerBroadcastReceiver : BroadcastReceiver
	{
		protected AlarmReceiver mAlarmReceiver;

		public override void OnReceive(Context context, Intent intent)
		{
			// Both branches do the same work, and an action that matches neither branch leaves the
			// alarms untouched.
			if (intent.Action == Intent.ActionBootCompleted)
			{
                SetNewAlarm(context, new AlarmReceiver());
			}

			if (intent.Action == Intent.ActionTimezoneChanged || intent.Action == Intent.ActionTimeChanged)
			{
				// Handle timezone changes the same way as a normal boot
				SetNewAlarm(context, new AlarmReceiver());
			}
		}

		public void SetNewAlarm(Context context, AlarmReceiver aAlarmReceiver)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
			// When nothing is saved, the default "NONE" is returned and no alarm is set.
			string mUserData = prefs.GetString("user_data", "NONE");

			long mCurrentTimeMillis = Calendar.GetInstance(new Locale("en")).TimeInMillis;

            if (mUserData != "NONE")
			{
				JToken mToken = JToken.Parse(mUserData);

				// If there is no alarms key, the method ends without calling AlarmHelper.
				if (mToken["alarms"] != null)
				{
					List<AlarmEntry> mAlarmEntries = new List<AlarmEntry>();
					JEnumerable<JToken> mArray = mToken["alarms"].Children();

					foreach (JToken mItem in mArray)
					{
						AlarmEntry mAlarmEntry = new AlarmEntry(mItem);
                        // An entry with AreAllOff true whose date is already before now stays in
                        // the list but is marked off. For example, an entry for 08:00 yesterday
                        // read at boot today is marked off.
                        if (mAlarmEntry.AreAllOff() && mAlarmEntry.AlarmDate.TimeInMillis < mCurrentTimeMillis)
                        {
                            mAlarmEntry.IsOn = false;
                        }
                        mAlarmEntries.Add(mAlarmEntry);

					}

					AlarmHelper mAlarmHelper = new AlarmHelper();
					mAlarmHelper.SetAlarms(mAlarmEntries, context, true);
				}
			}
		}
	}
}
