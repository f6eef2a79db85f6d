// Stand-in for Android.OS.Bundle: a map of extras.
using System.Collections.Generic;

namespace Android.OS
{
	public partial class Bundle : Java.Lang.Object
	{
		/// <summary>
		/// A null key throws ArgumentNullException in this stub's GetString and PutString, unlike
		/// Android, whose Bundle accepts a null key.
		/// </summary>
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object> ();

		public string GetString (string key) => Values.GetValueOrDefault (key) as string;
		public void PutString (string key, string value) => Values [key] = value;
	}
}
