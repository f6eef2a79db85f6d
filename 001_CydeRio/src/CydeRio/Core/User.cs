/*
 * Holds the signed-in user's profile parsed from JSON, along with app-side data and events for log
 * in, log out and updates. Parse copies every known field and resets any missing one to null, 0 or
 * false. So Login with a partial answer clears the fields it lacks, and LogOut parses an empty
 * object to bring Id back to 0.
 */
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public delegate void OnUserAward(User aUser, int aAmount, int aType);
	public delegate void OnUserRank(User aUser, int aRank);

	public class User
	{
		public int Id { get; set; }
		public string Token { get; set; }
		public string PasswordMD5 { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Email { get; set; }
		public string Icon { get; set; }
		public string Zip { get; set; }
		public string Company { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public bool ReceiveReplyToNotification { get; set; }
		public int Notifications { get; set; }
		public int Rank { get; set; }
		public JToken RawData { get; set; }
		// The app's own data about this device's user (remember_me_email); kept through log out.
		public JObject AppData { get; set; }

		public event OnUser onUserLogIn;
		public event OnUser onUserLogOut;
		public event OnUser onUserUpdated;
		public event OnUserAward onPointsAward;
		public event OnUserAward onCoinsAward;
		public event OnUserRank onNewRank;

		public User()
		{
			AppData = new JObject();
		}

		public User(JToken aData)
		{
			Parse(aData);
			// Only this constructor reads app_data, so rebuilding a User from ToJson output
			// restores AppData, while Login leaves it untouched.
			AppData = aData["app_data"] as JObject ?? new JObject();
		}

		/// <summary>
		/// Missing or null keys fall back through the nullable casts to 0 or false, and strings to
		/// null, so Parse does not throw for absent keys; RawData is replaced as well.
		/// </summary>
		protected void Parse(JToken aData)
		{
			RawData = aData;
			Id = (int?)aData["user_id"] ?? 0;
			Token = (string)aData["user_token"];
			PasswordMD5 = (string)aData["user_passwordmd5"];
			Firstname = (string)aData["user_firstname"];
			Lastname = (string)aData["user_lastname"];
			Email = (string)aData["user_email"];
			Icon = (string)aData["user_icon"];
			Zip = (string)aData["user_zip"];
			Company = (string)aData["user_company"];
			Phone = (string)aData["user_phone"];
			Address = (string)aData["user_address"];
			City = (string)aData["user_city"];
			State = (string)aData["user_state"];
			ReceiveReplyToNotification = (bool?)aData["user_receivereply"] ?? false;
			Notifications = (int?)aData["user_notifications"] ?? 0;
			Rank = (int?)aData["user_rank"] ?? 0;
		}

		/// <summary>
		/// A user counts as logged in only while Id is positive; LogOut and a parse without user_id
		/// both leave it 0.
		/// </summary>
		public bool IsLoggedIn()
		{
			return Id > 0;
		}

		// Raises onUserLogIn, or onUserUpdated when aFireLogin is false (a profile update).
		public virtual void Login(JToken aData, bool aFireLogin = true)
		{
			Parse(aData);

			if (!aFireLogin)
			{
				if (onUserUpdated != null)
				{
					onUserUpdated(this);
				}
			}
			else if (onUserLogIn != null)
			{
				onUserLogIn(this);
			}
		}

		public virtual void LogOut()
		{
			Parse(new JObject());
			// RawData is nulled after Parse stored the empty object, so ToJson then builds from a
			// new object.
			RawData = null;

			if (onUserLogOut != null)
			{
				onUserLogOut(this);
			}
		}

		// Authenticates again with the stored token; the answer updates this user and raises
		// onUserUpdated.
		public virtual void ReloadUser()
		{
			CydeRio_Services.INSTANCE.Authenticate(Id, Token, PasswordMD5, (string aSuccess) => { }, (string aReason) => { }, false);
		}

		public string GetDimensionValue(int aDimensionId)
		{
			// Returns the value of the first dimension whose dimension_id matches, or an empty
			// string when none does; RawData must hold a user_dimensions array.
			foreach (JToken lDimension in RawData["user_dimensions"])
			{
				if ((int)lDimension["dimension_id"] == aDimensionId)
				{
					return (string)lDimension["dimension_value"];
				}
			}
			return "";
		}

		public virtual JToken ToJson()
		{
			// Starting from a deep copy keeps raw keys this class does not model, such as
			// user_dimensions, without changing RawData itself; RawData must be a JSON object for
			// the cast.
			JObject lReturn = RawData != null ? (JObject)RawData.DeepClone() : new JObject();
			lReturn["user_id"] = Id;
			lReturn["user_token"] = Token;
			lReturn["user_passwordmd5"] = PasswordMD5;
			lReturn["user_firstname"] = Firstname;
			lReturn["user_lastname"] = Lastname;
			lReturn["user_email"] = Email;
			lReturn["user_icon"] = Icon;
			lReturn["user_zip"] = Zip;
			lReturn["user_company"] = Company;
			lReturn["user_phone"] = Phone;
			lReturn["user_address"] = Address;
			lReturn["user_city"] = City;
			lReturn["user_state"] = State;
			lReturn["user_receivereply"] = ReceiveReplyToNotification;
			lReturn["user_notifications"] = Notifications;
			lReturn["user_rank"] = Rank;
			// AppData is cloned so that later edits to the returned JSON do not reach this user.
			lReturn["app_data"] = AppData.DeepClone();
			return lReturn;
		}
	}
}
