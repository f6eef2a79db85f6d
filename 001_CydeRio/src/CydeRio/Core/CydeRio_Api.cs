using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ModernHttpClient;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class CydeRio_Api
	{
		protected User mUser;
		protected HttpClient mClient = new HttpClient(new NativeMessageHandler());

		public CydeRio_Api(User aUser)
		{
			mUser = aUser;
		}

		// POSTs the fields plus the app id and key and the user's id and token (unless given), and
		// hands the parsed answer to aOnResponse on a worker thread; a failed request answers
		// success "false".
		public void Request(string aUrl, Dictionary<string, string> aParams, Action<JToken> aOnResponse)
		{
			Dictionary<string, string> lFields = new Dictionary<string, string>(aParams);
			lFields["app_id"] = Confg.APP_ID;
			lFields["app_key"] = Confg.APP_KEY;
			if (!lFields.ContainsKey("user_id"))
			{
				lFields["user_id"] = mUser.Id.ToString();
				lFields["user_token"] = mUser.Token ?? "";
			}

			Task.Run(async () =>
			{
				JToken lResponse;
				try
				{
					HttpResponseMessage lAnswer = await mClient.PostAsync(aUrl, new FormUrlEncodedContent(lFields));
					lResponse = JToken.Parse(await lAnswer.Content.ReadAsStringAsync());
				}
				catch (Exception)
				{
					lResponse = new JObject { ["success"] = "false", ["message"] = "No Network Connection" };
				}
				aOnResponse(lResponse);
			});
		}
	}
}
