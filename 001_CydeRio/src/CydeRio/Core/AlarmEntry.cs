/*
 * Holds one reminder and converts it to and from JSON. ToJson writes exactly the keys that the
 * JToken constructor reads, with the date stored as epoch milliseconds, so an entry survives a
 * round trip. The body-only constructor starts with all seven days off, IsOn false and the current
 * time.
 */
using System.Linq;
using Java.Util;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	// One reminder: fires at AlarmDate and, when any of ActiveDays (Sunday..Saturday) is on,
	// repeats on those days.
	public class AlarmEntry
	{
		public Calendar AlarmDate { get; set; }
		public bool[] ActiveDays { get; set; }
		public string Url { get; set; }
		public string Body { get; set; }
		public string Action { get; set; }
		public bool IsOn { get; set; }
		public int RequestCode { get; set; }

		public AlarmEntry(string aBody)
		{
			Body = aBody;
			ActiveDays = new bool[7];
			AlarmDate = Calendar.GetInstance(new Locale("en"));
			// Next(1, int.MaxValue) gives a value from 1 to int.MaxValue - 1, so the code is never
			// 0.
			RequestCode = new System.Random().Next(1, int.MaxValue);
		}

		public AlarmEntry(JToken aData)
		{
			Body = (string)aData["body"];
			Url = (string)aData["url"];
			Action = (string)aData["action"];
			IsOn = (bool)aData["is_on"];
			RequestCode = (int)aData["request_code"];
			// The array's length is taken as the JSON gives it, so ActiveDays is not forced to
			// seven entries here.
			ActiveDays = aData["active_days"].ToObject<bool[]>();
			AlarmDate = Calendar.GetInstance(new Locale("en"));
			AlarmDate.TimeInMillis = (long)aData["alarm_date"];
		}

		public bool AreAllOff()
		{
			// Also true when ActiveDays is empty.
			return !ActiveDays.Contains(true);
		}

		public void TurnAllOnOrOff(bool aOn)
		{
			for (int i = 0; i < ActiveDays.Length; i++)
			{
				ActiveDays[i] = aOn;
			}
		}

		// The next time of day aHour:aMinute, today or tomorrow.
		public void SetHourAndMinute(int aHour, int aMinute)
		{
			Calendar lNow = Calendar.GetInstance(new Locale("en"));
			AlarmDate.TimeInMillis = lNow.TimeInMillis;
			AlarmDate.Set(CalendarField.HourOfDay, aHour);
			AlarmDate.Set(CalendarField.Minute, aMinute);
			AlarmDate.Set(CalendarField.Second, 0);
			AlarmDate.Set(CalendarField.Millisecond, 0);

			// A time that has already passed today, or is exactly now, moves to tomorrow. At
			// 14:30, asking for 9:00 gives 9:00 the next day, while asking for 15:00 gives 15:00
			// today.
			if (AlarmDate.TimeInMillis <= lNow.TimeInMillis)
			{
				AlarmDate.Add(CalendarField.DayOfYear, 1);
			}
		}

		public JToken ToJson()
		{
			return new JObject
			{
				["body"] = Body,
				["url"] = Url,
				["action"] = Action,
				["is_on"] = IsOn,
				["request_code"] = RequestCode,
				["active_days"] = new JArray(ActiveDays),
				["alarm_date"] = AlarmDate.TimeInMillis
			};
		}
	}
}
