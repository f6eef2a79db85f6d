/*
 * Reads a bucket's name and display text from its JSON and keeps the raw token for any other
 * field.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Bucket
	{
		public string Name { get; set; }
		public string Display { get; set; }
		public JToken RawData { get; set; }

		public Bucket(JToken aData)
		{
			RawData = aData;
			Name = (string)aData["bucket_name"];
			Display = (string)aData["bucket_display"];
		}
	}
}
