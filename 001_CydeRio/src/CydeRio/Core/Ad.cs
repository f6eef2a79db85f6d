/*
 * Wraps one ad's JSON without parsing it; callers read its fields from RawData.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Ad
	{
		public JToken RawData { get; set; }

		public Ad(JToken aData)
		{
			RawData = aData;
		}
	}
}
