// Stand-in for Java.Util (Calendar, Date, Locale on the device's host clock and time zone), Java.Text.SimpleDateFormat, and Java.Lang's Class and ICharSequence.
using System;
using System.Globalization;
using System.Text;
using Android.Host;

namespace Java.Lang
{
	public interface ICharSequence : Android.Runtime.IJavaObject { }

	public sealed class Class : Object
	{
		readonly System.Type type;
		internal Class (System.Type type) { this.type = type; }
		public string Name => Device.JavaName (type);
	}

	public partial class Object
	{
		public Class Class => new Class (GetType ());
	}
}

namespace Java.Util
{
	public enum CalendarField { DayOfYear = 6, DayOfWeek = 7, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

	public class Locale : Java.Lang.Object
	{
		public Locale (string language) { Culture = CultureInfo.GetCultureInfo (language == "en" ? "en-US" : language); }
		internal CultureInfo Culture { get; }
	}

	public partial class Date : Java.Lang.Object
	{
		public Date () : this (Device.CurrentTimeMillis) { }
		public Date (long date) { Time = date; }
		public long Time { get; set; }
		internal DateTime Local => DateTimeOffset.FromUnixTimeMilliseconds (Time).ToLocalTime ().DateTime;
	}

	// A Gregorian calendar in the device's time zone; Set is lenient (out-of-range values roll over) as in Java.
	public class Calendar : Java.Lang.Object
	{
		DateTime local;

		public static Calendar GetInstance () => new Calendar { local = Device.Now };
		/// <summary>
		/// The locale argument is ignored here, while Java's Calendar.getInstance(Locale) takes its
		/// week rules, such as the first day of the week, from that locale.
		/// </summary>
		public static Calendar GetInstance (Locale aLocale) => GetInstance ();

		public long TimeInMillis {
			get => new DateTimeOffset (local, TimeZoneInfo.Local.GetUtcOffset (local)).ToUnixTimeMilliseconds ();
			set => local = new Date (value).Local;
		}

		public Date Time {
			get => new Date (TimeInMillis);
			set => TimeInMillis = value.Time;
		}

		public int Get (CalendarField field) => field switch {
			CalendarField.DayOfYear => local.DayOfYear,
			CalendarField.DayOfWeek => (int) local.DayOfWeek + 1,
			CalendarField.HourOfDay => local.Hour,
			CalendarField.Minute => local.Minute,
			CalendarField.Second => local.Second,
			_ => local.Millisecond,
		};

		public void Set (CalendarField field, int value) => Add (field, value - Get (field));

		public void Add (CalendarField field, int amount) => local = field switch {
			CalendarField.DayOfYear or CalendarField.DayOfWeek => local.AddDays (amount),
			CalendarField.HourOfDay => local.AddHours (amount),
			CalendarField.Minute => local.AddMinutes (amount),
			CalendarField.Second => local.AddSeconds (amount),
			_ => local.AddMilliseconds (amount),
		};
	}
}

namespace Java.Text
{
	using Java.Util;

	// Java date patterns turned into .NET custom formats, in the device's locale (en-US) unless one is given.
	public class SimpleDateFormat : Java.Lang.Object
	{
		readonly string format;
		readonly CultureInfo culture;

		public SimpleDateFormat (string pattern)
		{
			// The culture is always en-US here, while Java's SimpleDateFormat(String) formats in
			// the device's default locale.
			culture = new Locale ("en").Culture;
			var sb = new StringBuilder ();
			for (var i = 0; i < pattern.Length;) {
				var c = pattern [i];
				if (c == '\'') {
					var end = pattern.IndexOf ('\'', i + 1);
					if (end < 0) end = pattern.Length;
					sb.Append (end == i + 1 ? "\\'" : "'" + pattern.Substring (i + 1, end - i - 1) + "'");
					i = end + 1;
					continue;
				}
				var n = 1;
				while (i + n < pattern.Length && pattern [i + n] == c) n++;
				var run = new string (c, n);
				// Z becomes the .NET "zzz" offset, which prints a colon between hours and minutes
				// (+01:00), while Java's Z prints the offset without one (+0100).
				sb.Append (c switch {
					'a' => "tt",
					'E' => n >= 4 ? "dddd" : "ddd",
					'S' => new string ('f', System.Math.Min (n, 7)),
					'Z' => "zzz",
					'y' when n != 2 => "yyyy",
					_ when char.IsLetter (c) || c == ':' || c == '/' => run,
					_ => "'" + run + "'",
				});
				i += n;
			}
			format = sb.Length == 1 ? "%" + sb : sb.ToString ();
		}

		public string Format (Date date) => date.Local.ToString (format, culture);
	}
}
