/*
 * Wraps one message's JSON token without reading any field from it.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class UserMessage
	{
		public JToken RawData { get; set; }

		public UserMessage(JToken aData)
		{
			RawData = aData;
		}
	}
}
