using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class ContentAction
	{
		// The action type (Custom_App.ACTION_*).
		public int Id { get; set; }
		public bool IsCompleted { get; set; }
		public JToken RawData { get; set; }

		public ContentAction(JToken aData)
		{
			RawData = aData;
			Id = (int)aData["action_id"];
			IsCompleted = (bool)aData["action_completed"];
		}

		// Marks the action not done here and in the content's data, and on the server.
		public void UnComplete(int aContentId)
		{
			IsCompleted = false;
			RawData["action_completed"] = false;
			CydeRio_Services.INSTANCE.UnCompleteAction(Id, aContentId, (string aMessage) => { }, (string aReason) => { });
		}
	}
}
