/*
 * Keeps a partner's raw JSON and its partner_name, which is null when the key is missing.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Partner
	{
		public string Name { get; set; }
		public JToken RawData { get; set; }

		public Partner(JToken aData)
		{
			RawData = aData;
			Name = (string)aData["partner_name"];
		}
	}
}
