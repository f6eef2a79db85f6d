/*
 * Client for the server's PHP endpoints. Every public call builds a string dictionary of
 * parameters and goes through Request, which posts through CydeRio_Api and routes the reply by its
 * success field. Helpers then adapt the reply: RequestUser logs the shared User in from the
 * reply's user object, RequestStatus passes on the message, and RequestContent builds a Content.
 * The constructor publishes itself as INSTANCE and keeps one User that every login and update
 * rewrites in place.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public delegate void OnContent(Content aContent);
	/// <summary>
	/// OnError receives the message field of a reply whose success field is not "true".
	/// </summary>
	public delegate void OnError(string aReason);
	public delegate void OnStatus(string aMessage);
	public delegate void OnUser(User aUser);
	public delegate void OnNotifications(List<Notification> aNotifications);
	public delegate void OnCount(int aCount);
	public delegate void OnContentIterator(ContentIterator aIterator);

	public class CydeRio_Services
	{
		/// <summary>
		/// The last constructed instance; models such as CHThread send their requests through it.
		/// </summary>
		public static CydeRio_Services INSTANCE;

		protected CydeRio_Api mApi;
		/// <summary>
		/// This is the same User given to the API. Logins update it in place instead of replacing
		/// it, so every callback receives this one object.
		/// </summary>
		protected User mUser;

		/// <summary>
		/// Each construction replaces INSTANCE and creates its own CydeRio_Api for aUser.
		/// </summary>
		public CydeRio_Services(User aUser)
		{
			INSTANCE = this;
			mUser = aUser;
			mApi = new CydeRio_Api(aUser);
		}

		// Posts to APP_API_LOCATION + aEndpoint; a "true" answer goes to aOnSuccess, else its
		// message to aOnError.
		protected void Request(string aEndpoint, Dictionary<string, string> aParams, Action<JToken> aOnSuccess, OnError aOnError)
		{
			// The full path is APP_API_LOCATION followed by the endpoint file name; for example,
			// Login posts to APP_API_LOCATION + "api_user_login.php".
			mApi.Request(Confg.APP_API_LOCATION + aEndpoint, aParams, (JToken response) => {
				// The comparison is exact and case-sensitive on the string form of success. Any
				// other value, or no value, sends the message field to aOnError, and that message
				// may be null.
				if ((string)response["success"] == "true")
				{
					aOnSuccess(response);
				}
				else
				{
					aOnError((string)response["message"]);
				}
			});
		}

		protected void RequestUser(string aEndpoint, Dictionary<string, string> aParams, OnUser aOnComplete, OnError aOnError, bool aFireLogin = true)
		{
			Request(aEndpoint, aParams, (JToken response) => {
				// aFireLogin is passed on to User.Login. Account updates and icon uploads pass
				// false; the login calls keep the default true.
				mUser.Login(response["user"], aFireLogin);
				// The callback receives the shared mUser, already updated, rather than a new User.
				aOnComplete(mUser);
			}, aOnError);
		}

		protected void RequestStatus(string aEndpoint, Dictionary<string, string> aParams, OnStatus aOnComplete, OnError aOnError)
		{
			Request(aEndpoint, aParams, (JToken response) => aOnComplete((string)response["message"]), aOnError);
		}

		protected void RequestContent(string aEndpoint, Dictionary<string, string> aParams, OnContent aOnComplete, OnError aOnError)
		{
			Request(aEndpoint, aParams, (JToken response) => aOnComplete(new Content(response["content"])), aOnError);
		}

		public virtual void Login(string aUsername, string aPassword, OnUser aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "username", aUsername }, { "password", aPassword } };
			RequestUser("api_user_login.php", parameters, aOnComplete, aOnError);
		}

		public virtual void LoginWithFacebook(string aToken, OnUser aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "facebook_token", aToken } };
			// The reply is handled exactly like a password login: the user in the reply updates
			// the shared User.
			RequestUser("api_user_login_facebook.php", parameters, aOnComplete, aOnError);
		}

		public virtual void Authenticate(int aUserId, string aToken, string aPasswordMD5, OnStatus aOnComplete, OnError aOnError, bool aFireLogin = true)
		{
			// The user id is sent as decimal text. Unlike Login, the success callback receives the
			// success field's text instead of the user, although the user is still updated first.
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "user_id", aUserId.ToString() }, { "user_token", aToken }, { "password_md5", aPasswordMD5 } };
			Request("api_user_authenticate.php", parameters, (JToken response) => {
				mUser.Login(response["user"], aFireLogin);
				aOnComplete((string)response["success"]);
			}, aOnError);
		}

		public virtual void ResetPassword(string aEmail, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "email", aEmail } };
			RequestStatus("api_user_reset_password.php", parameters, aOnComplete, aOnError);
		}

		// Sends only the fields that are not null; an empty new password leaves the password as it is.
		public virtual void UpdateAccount(string aFirstname, string aLastname, string aEmail, string aCompany, string aPhone, string aAddress, string aCity, string aState, string aZip,
										  string aPassword, string aPasswordMD5, string aReceiveReply, Dictionary<int, string> aDimensions, OnUser aOnComplete, OnError aOnError)
		{
			// password_md5 is always sent, even when it is null, whereas the other fields are sent
			// only when they are not null.
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "password_md5", aPasswordMD5 } };
			string[] lKeys = { "firstname", "lastname", "email", "company", "phone", "address", "city", "state", "zip", "receive_reply" };
			string[] lValues = { aFirstname, aLastname, aEmail, aCompany, aPhone, aAddress, aCity, aState, aZip, aReceiveReply };

			for (int i = 0; i < lKeys.Length; i++)
			{
				// A null field is left out; any non-null value, even an empty one, is sent exactly
				// as given.
				if (lValues[i] != null)
				{
					parameters[lKeys[i]] = lValues[i];
				}
			}

			if (!string.IsNullOrEmpty(aPassword))
			{
				parameters["password"] = aPassword;
			}

			if (aDimensions != null)
			{
				foreach (KeyValuePair<int, string> lDimension in aDimensions)
				{
					// Each dimension becomes its own key; for example, an entry 3 with value
					// "blue" is sent as dimension_3 = blue. The prefix keeps these keys apart from
					// the fixed field names.
					parameters["dimension_" + lDimension.Key] = lDimension.Value;
				}
			}

			// false here means an account update refreshes the shared User without firing the
			// login event.
			RequestUser("api_user_update.php", parameters, aOnComplete, aOnError, false);
		}

		public virtual void UploadUserIcon(byte[] aJpeg, OnUser aOnComplete, OnError aOnError)
		{
			// The image bytes travel base64-encoded inside the form parameters, and
			// Convert.ToBase64String throws if aJpeg is null.
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "icon", Convert.ToBase64String(aJpeg) } };
			RequestUser("api_user_upload_icon.php", parameters, aOnComplete, aOnError, false);
		}

		public virtual void MessageUser(int aUserId, string aMessage, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "to_user_id", aUserId.ToString() }, { "message", aMessage } };
			RequestStatus("api_user_message.php", parameters, aOnComplete, aOnError);
		}

		public virtual void ReportUser(int aUserId, int aContentId, int aThreadId, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "reported_user_id", aUserId.ToString() }, { "content_id", aContentId.ToString() }, { "thread_id", aThreadId.ToString() } };
			RequestStatus("api_user_report.php", parameters, aOnComplete, aOnError);
		}

		public virtual void RegisterDevice(string aToken, string aHwid, OnStatus aOnComplete, OnError aOnError)
		{
			// device_type is always "android" for this client.
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "device_token", aToken }, { "device_hwid", aHwid }, { "device_type", "android" } };
			RequestStatus("api_user_register_device.php", parameters, aOnComplete, aOnError);
		}

		public virtual void GetNotificationCount(OnCount aOnComplete, OnError aOnError)
		{
			// The count is read from the reply's count field and cast to int.
			Request("api_notifications_count.php", new Dictionary<string, string>(), (JToken response) => aOnComplete((int)response["count"]), aOnError);
		}

		public virtual void GetNotifications(OnNotifications aOnComplete, OnError aOnError)
		{
			Request("api_notifications_get.php", new Dictionary<string, string>(), (JToken response) => {
				List<Notification> items = new List<Notification>();
				// Notifications are kept in the order the server sends them.
				foreach (JToken lItem in response["notifications"])
				{
					items.Add(new Notification(lItem));
				}
				aOnComplete(items);
			}, aOnError);
		}

		public virtual void GetContent(int aContentId, OnContent aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "content_id", aContentId.ToString() } };
			RequestContent("api_content_get.php", parameters, aOnComplete, aOnError);
		}

		/// <summary>
		/// Same endpoint as the id-only overload, with the bucket added to the parameters.
		/// </summary>
		public virtual void GetContent(int aContentId, string aBucket, OnContent aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "content_id", aContentId.ToString() }, { "bucket", aBucket } };
			RequestContent("api_content_get.php", parameters, aOnComplete, aOnError);
		}

		public virtual void GetContentBySlug(string aSlug, string aBucket, OnContent aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "slug", aSlug }, { "bucket", aBucket } };
			// Looks a content item up by its slug within the given bucket, using its own endpoint.
			RequestContent("api_content_get_by_slug.php", parameters, aOnComplete, aOnError);
		}

		public virtual void DeleteContent(int aContentId, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "content_id", aContentId.ToString() } };
			RequestStatus("api_content_delete.php", parameters, aOnComplete, aOnError);
		}

		public virtual void CompleteAction(int aActionType, int aContentId, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "action_type", aActionType.ToString() }, { "content_id", aContentId.ToString() } };
			// CompleteAction and UnCompleteAction send the same parameters to two different
			// endpoints.
			RequestStatus("api_action_complete.php", parameters, aOnComplete, aOnError);
		}

		public virtual void UnCompleteAction(int aActionType, int aContentId, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "action_type", aActionType.ToString() }, { "content_id", aContentId.ToString() } };
			RequestStatus("api_action_uncomplete.php", parameters, aOnComplete, aOnError);
		}

		public virtual void LikeThread(int aThreadId, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "thread_id", aThreadId.ToString() } };
			RequestStatus("api_thread_like.php", parameters, aOnComplete, aOnError);
		}

		public virtual void DislikeThread(int aThreadId, OnStatus aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "thread_id", aThreadId.ToString() } };
			RequestStatus("api_thread_unlike.php", parameters, aOnComplete, aOnError);
		}

		public virtual void GetContentIterator(int aIteratorId, OnContentIterator aOnComplete, OnError aOnError)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "iterator_id", aIteratorId.ToString() } };
			// The iterator is parsed from the reply's iterator object before the callback runs.
			Request("api_iterator_get.php", parameters, (JToken response) => aOnComplete(new ContentIterator(response["iterator"])), aOnError);
		}

		public virtual void DeleteIterator(int aIteratorId, int aIteratorType, int aContentId, OnStatus aOnComplete, OnError aOnError)
		{
			// All three ids are sent as decimal text; the reply's message goes to aOnComplete.
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "iterator_id", aIteratorId.ToString() }, { "iterator_type", aIteratorType.ToString() }, { "content_id", aContentId.ToString() } };
			RequestStatus("api_iterator_delete.php", parameters, aOnComplete, aOnError);
		}

		// Lists are paged by their page scripts, so the services keep no page state to reset.
		public virtual void ResetPageStates()
		{
		}
	}
}
