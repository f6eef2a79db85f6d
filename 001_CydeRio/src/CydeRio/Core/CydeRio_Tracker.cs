// Stand-in for the analytics tracker: no analytics service can be had here, so screens and events are only recorded.
using System;
using System.Collections.Generic;

namespace CydeRio.Core
{
	public class CydeRio_Tracker
	{
		public static List<string> RECORDED = new List<string>();

		public static void TrackScreen(string aScreen)
		{
			Record("screen " + aScreen);
		}

		public static void TrackEvent(string aCategory, string aAction, string aLabel)
		{
			Record("event " + aCategory + "/" + aAction + "/" + aLabel);
		}

		protected static void Record(string aEntry)
		{
			lock (RECORDED)
			{
				RECORDED.Add(aEntry);
			}
			Console.WriteLine("Tracker: " + aEntry);
		}
	}
}
