using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	// A track: the linked content's children are its items, the user is at Position of Total.
	public class ContentIterator
	{
		public int Id { get; set; }
		public int IteratorType { get; set; }
		public int Position { get; set; }
		public int Total { get; set; }
		public Content LinkedContent { get; set; }
		public JToken RawData { get; set; }

		public ContentIterator(JToken aData)
		{
			RawData = aData;
			Id = (int)aData["iterator_id"];
			IteratorType = (int)aData["iterator_type"];
			Position = (int)aData["iterator_position"];
			Total = (int)aData["iterator_total"];
			LinkedContent = new Content(aData["iterator_content"]);
		}
	}
}
