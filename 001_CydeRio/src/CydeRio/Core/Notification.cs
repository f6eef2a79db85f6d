/*
 * Copies one notification's JSON fields into properties and keeps the raw token. The id and viewed
 * casts throw on a missing or null key, while a missing string field becomes null.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Notification
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public string Date { get; set; }
		public bool IsViewed { get; set; }
		// The route it opens, e.g. "/2/12".
		public string Link { get; set; }
		public JToken RawData { get; set; }

		public Notification(JToken aData)
		{
			RawData = aData;
			Id = (int)aData["notification_id"];
			Title = (string)aData["notification_title"];
			Date = (string)aData["notification_date"];
			IsViewed = (bool)aData["notification_viewed"];
			Link = (string)aData["notification_link"];
		}
	}
}
