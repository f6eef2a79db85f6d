/*
 * Reads a tag's name and numeric type from its JSON. A missing tag_type throws.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Tag
	{
		public string Name { get; set; }
		public int Type { get; set; }
		public JToken RawData { get; set; }

		public Tag(JToken aData)
		{
			RawData = aData;
			Name = (string)aData["tag_name"];
			Type = (int)aData["tag_type"];
		}
	}
}
