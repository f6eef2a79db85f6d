/*
 * Adds two app-specific API calls to CydeRio_Services through the inherited mApi. The constructor
 * publishes the instance as DINSTANCE so that Custom_App can call it. Both requests send an empty
 * parameter set.
 */
using CydeRio.Core;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Custom_Services : CydeRio_Services
	{
		public static Custom_Services DINSTANCE;

		public Custom_Services(User aUser) : base(aUser)
		{
            DINSTANCE = this;
		}

		/// <summary>
		/// The response's "success" field is compared as the string "true". Success wraps "content"
		/// in a Content; anything else passes "message" to aOnError.
		/// </summary>
		public virtual void GetHome(OnContent aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();

			mApi.Request(Confg.APP_API_ROOT + "custom_api/api_home_get.php", parameters, (JToken response) => {
				if ((string)response["success"] == "true")
				{
					aOnComplete(new Content(response["content"]));
				}
				else
				{
					aOnError((string)response["message"]);
				}
			});
		}

		public virtual void SyncUserLastLoginDate()
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();

			// The response is ignored, so a failed sync is neither reported nor retried.
			mApi.Request(Confg.APP_API_ROOT + "custom_api/api_user_sync_lastLoginDate.php", parameters, (JToken response) => {
			});
		}
	}
}
