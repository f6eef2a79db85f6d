// Logging in and creating an account, forgot password, the session start, my account, viewing a user.
using System;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Webkit;
using Android.Widget;
using BrateLin;
using CydeRio.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts the app through LaunchHome, directly or through a helper that calls it. It
	/// then drives the app with Run commands and page messages, and checks the app's own state (Me,
	/// stored preferences, visible views) against the records kept in Server.
	/// </summary>
	public class AccountTests : AppTest
	{
		/// <summary>
		/// Reads the app singleton's current user on every access, so it sees the user object put
		/// in place by a later login, logout or restart rather than one captured earlier.
		/// </summary>
		static User Me => CydeRio_App.INSTANCE.currentUser;
		/// <summary>
		/// The server's record for user id 1. First throws if that record is gone. Tests change its
		/// fields to stand for changes made on the server, and read them back to see what the app
		/// sent.
		/// </summary>
		Server.ApiServer.User Anna => Server.Users.First (u => u.Id == 1);

		/// <summary>
		/// Calls the API directly with field names and values in alternating order and returns its
		/// "user" object. Tests hand that object to PageSends as if the page script had fetched it.
		/// </summary>
		JToken UserFrom (string endpoint, params string [] fields) => Api (endpoint, fields) ["user"];

		// The login page (or another page) sends what it got from the API, as the page script does.
		void PageSends (string action, JToken user = null) =>
			Run ("page cyderio://button_action?action=" + action + (user == null ? "" : "&user=" + Uri.EscapeDataString (user.ToString (Formatting.None))));

		/// <summary>
		/// Looks at every load recorded for each visible WebView, not only the latest one. The
		/// marker "var backgroundContent" is used throughout for the login page.
		/// </summary>
		bool PageShown (string script) => Device.Visible ().OfType<WebView> ().Any (w => w.Loads.Any (l => l.Data.Contains (script)));

		// The loading panel's message, caught before its delayed hide.
		bool Says (string message) => Wait (() => Find<TextView> ("tv_message")?.Text == message);

		// Logs in from the side menu's login panel and waits until the app has taken the user.
		void SignIn (string email = "anna@example.org", string password = "grace123")
		{
			// Device.Pump after the wait lets the app's follow-up work from the login run before
			// the caller inspects views.
			LogIn (email, password);
			Assert.True (Wait (() => Me.IsLoggedIn ()));
			Device.Pump ();
		}

		// The side menu, opened when it is closed, and one of its rows.
		void OpenMenu ()
		{
			// menuButton is tapped only when menuContainer isn't found, so calling this with the
			// menu already open leaves it as it is.
			if (Find<LinearLayout> ("menuContainer") == null)
				Run ("tap menuButton");
		}

		void Menu (string row)
		{
			OpenMenu ();
			Run ("tap " + row);
		}

		void Restart ()
		{
			// Boots the same app on the same data directory, so stored preferences such as
			// user_object survive and the start runs with the stored user.
			Device.Boot (Device.App, Device.DataDir);
			LaunchHome ();
		}

		/// <summary>
		/// Favorites needs a login, so tapping it shows the login page first. Once the page reports
		/// the user, the app finishes the waiting action and opens My Favorites.
		/// </summary>
		[Fact]
		public void LoginPageLogsInAndRunsTheWaitingAction ()
		{
			LaunchHome ();
			Menu ("linearLayoutMenuFavorites");
			Assert.True (PageShown ("var backgroundContent"));

			// Fetches the user from the login API just as the page script would, then sends it as
			// user_loggedin.
			PageSends ("user_loggedin", UserFrom ("api_user_login.php", "username", "anna@example.org", "password", "grace123"));

			Assert.True (Wait (() => Find<TextView> ("tvToolbar").Text == "My Favorites"));
			Assert.Equal (1, Me.Id);
			Assert.False (PageShown ("var backgroundContent"));
			// The login also registers this device for user 1 on the server.
			Assert.Contains (Server.Devices, d => d.User == 1);
			Assert.Empty (Device.Errors);
		}

		// Closed and opened again, the login page is built again and creating an account opens the start page.
		[Fact]
		public void LoginPageCreatesAnAccount ()
		{
			LaunchHome ();
			Run ("tap 20");
			Run ("tap notificationsButton");
			PageSends ("close_modal");
			Assert.False (PageShown ("var backgroundContent"));
			Run ("tap notificationsButton");
			Assert.True (PageShown ("var backgroundContent"));

			// Registers a new account through the API, then reports it with account_created. The
			// app should land on Home with that user and write it to the user_object preference.
			PageSends ("account_created", UserFrom ("api_user_register.php", "email", "cara@example.org", "password", "hope789", "firstname", "Cara", "lastname", "Lane"));

			Assert.True (Wait (() => Find<TextView> ("tvToolbar").Text == "Home" && !PageShown ("var backgroundContent")));
			Assert.Equal ("Cara", Me.Firstname);
			Assert.Equal ("cara@example.org", (string) CydeRio_App.GetPrefData ("user_object") ["user_email"]);
		}

		/// <summary>
		/// privacy and terms both expect the same URL. After a link the login page stays shown.
		/// </summary>
		[Theory]
		[InlineData ("privacy", "https://policy-site.example/privacy-policy")]
		[InlineData ("terms", "https://policy-site.example/privacy-policy")]
		[InlineData ("more_info", "http://app.com")]
		public void LoginPageLinksOpenTheBrowser (string action, string url)
		{
			LaunchHome ();
			Run ("tap notificationsButton");
			PageSends (action);
			// The browser launch is the last external intent the device recorded.
			Assert.Equal (url, Device.ExternalIntents.Last ().Data.ToString ());
			Assert.True (PageShown ("var backgroundContent"));
		}

		// The login route asks for its header content (Lang.ACCOUNT_CREATE_HEADER_ID, 142) without failing.
		[Fact]
		public void LoginRouteOpens ()
		{
			LaunchHome ();
			Run ("page cyderio://navigate_to_url?url=/12/Login");
			Assert.True (PageShown ("var backgroundContent"));
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void NativeLoginRefusesAWrongPasswordAndRemembersTheEmail ()
		{
			LaunchHome ();
			Menu ("linearLayoutMenuLogin");
			Run ("type UserID anna@example.org");
			Run ("type Password nope");
			Run ("tap 62");
			// Run returns the screen text after the tap, which includes the loading panel's
			// tv_message.
			Assert.Contains ("#tv_message \"Incorrect e-mail or password\"", Run ("tap tv_login"));
			Assert.False (Me.IsLoggedIn ());

			Run ("type Password grace123");
			Run ("tap tv_login");
			// A successful login closes the native panel, so UserID disappears.
			Assert.True (Wait (() => Me.Firstname == "Anna" && Find<EditText> ("UserID") == null));
			Menu ("linearLayoutMenuLogout");
			Menu ("linearLayoutMenuLogin");
			Assert.Equal ("anna@example.org", Find<EditText> ("UserID").Text);
			Assert.True (Find<CheckBox> ("62").Checked);

			Run ("tap Cancel");
			Assert.Null (Find<EditText> ("UserID"));
		}

		[Fact]
		public void NativeLoginRegisterOpensTheLoginPage ()
		{
			LaunchHome ();
			Menu ("linearLayoutMenuLogin");
			Run ("tap tv_register");
			// tv_register leaves the native panel and shows the HTML login page, where accounts
			// are created.
			Assert.Null (Find<EditText> ("UserID"));
			Assert.True (PageShown ("var backgroundContent"));
		}

		/// <summary>
		/// A known email closes the recovery dialog and records a reset request on the server. An
		/// unknown email keeps the dialog open and records nothing.
		/// </summary>
		[Theory]
		[InlineData ("ben@example.org", "Password Reset!  Check Email!", false)]
		[InlineData ("nobody@example.org", "No account uses that e-mail", true)]
		public void ForgotPassword (string email, string message, bool stays)
		{
			LaunchHome ();
			Menu ("linearLayoutMenuLogin");
			Run ("type UserID " + email);
			Run ("tap tv_forgot_password");
			// The email already typed into UserID is carried over to et_email.
			Assert.Equal (email, Find<EditText> ("et_email").Text);

			// Device.Tap is followed by Says polling, so the message is read while the loading
			// panel is up. Device.Pump then lets the delayed hide and the dialog's closing run.
			Device.Tap ("tv_recover");
			Assert.True (Says (message));
			Device.Pump ();
			Assert.Equal (stays, Find<EditText> ("et_email") != null);
			Assert.Equal (!stays, Server.ResetRequests.Contains (email));
			if (stays) {
				Run ("tap Cancel");
				Assert.Null (Find<EditText> ("et_email"));
			}
		}

		// A stored user is authenticated again: device registered, count loaded, last login date synced.
		[Fact]
		public void SessionStartAuthenticatesTheStoredUser ()
		{
			LaunchHome ();
			SignIn ();
			// Clearing the device list and making LastLogin old lets the restart's registration
			// and its date sync be seen. The added notification is part of the count of 3 waited
			// for.
			Server.Devices.Clear ();
			Anna.LastLogin = "2020-01-01 00:00:00";
			Server.Notifications.Add (new Server.ApiServer.Notification { Id = 99, User = 1, Title = "New", Date = "2026-01-01 00:00:00" });

			Restart ();

			Assert.True (Wait (() => Server.Devices.Any (d => d.User == 1) && Me.Notifications == 3));
			Assert.True (Me.IsLoggedIn ());
			// LastLogin must now start with today's date in yyyy-MM-dd form.
			Assert.StartsWith (DateTime.Now.ToString ("yyyy-MM-dd"), Anna.LastLogin);
			// A logged-in start shows no promotional popup.
			Assert.Null (Find<Button> ("infoButton"));
		}

		[Fact]
		public void SessionStartLogsOutWhenAuthenticationFails ()
		{
			LaunchHome ();
			SignIn ();
			// The server's token no longer matches the one stored on the device, so authenticating
			// at start fails.
			Anna.Token = "expired";

			Restart ();

			Assert.True (Wait (() => !Me.IsLoggedIn ()));
			// The stored user_object is rewritten as well, so a later start doesn't log in again.
			Assert.False (new User (CydeRio_App.GetPrefData ("user_object")).IsLoggedIn ());
			Menu ("linearLayoutMenuLogin");
			Assert.NotNull (Find<EditText> ("UserID"));
		}

		// The promotional popup: logged-out start shows content Lang.POPUP_PROMPT; info opens Lang.POPUP_CONTENT.
		[Theory]
		[InlineData ("infoButton", true)]
		[InlineData ("closeButton", false)]
		public void PromotionalPopup (string button, bool opensContent)
		{
			LaunchHome ();
			// Content 1's description is the prompt that the start popup's webview loads.
			var prompt = Server.Contents.First (c => c.Id == 1).Description;
			Assert.True (Wait (() => Find<WebView> ("webview")?.Loads.Any (l => l.Data.Contains (prompt)) == true));

			Run ("tap " + button);

			Assert.Null (Find<Button> ("infoButton"));
			// Opening the content happens later, so that case waits. The closing case checks at
			// once that no page with content 1 is shown.
			Assert.Equal (opensContent, opensContent ? Wait (() => PageShown ("\"content_id\": 1,")) : PageShown ("\"content_id\": 1,"));
		}

		// Logging in, and the next start with the stored user, show the popup (once) to users whose data says
		// show_popup (ben), not to others.
		[Theory]
		[InlineData ("ben@example.org", "faith456", true)]
		[InlineData ("anna@example.org", "grace123", false)]
		public void PopupAfterLogin (string email, string password, bool shown)
		{
			LaunchHome ();
			// The start popup is closed first, so an infoButton seen after SignIn can only come
			// from the login itself.
			Run ("tap closeButton");
			SignIn (email, password);
			Assert.True (Me.IsLoggedIn ());
			Assert.Equal (shown, Find<Button> ("infoButton") != null);

			// RECORDED is cleared under its lock, so only events from the restart are counted. For
			// the user whose data asks for the popup, that is exactly one Shown event.
			lock (CydeRio_Tracker.RECORDED)
				CydeRio_Tracker.RECORDED.Clear ();
			Restart ();
			// Waiting for the device registration makes sure the stored user's start has finished
			// before events are counted.
			Assert.True (Wait (() => Me.IsLoggedIn () && Server.Devices.Any (d => d.User == Me.Id)));
			Device.Pump ();
			Assert.Equal (shown ? 1 : 0, CydeRio_Tracker.RECORDED.Count (e => e == "event Popup/Shown/Shown"));
		}

		// The account panel's views by tag (its buttons share tags with the bottom bar).
		static T Account<T> (int tag) where T : Android.Views.View =>
			Device.Run (() => Utils.CastedViewWithTag<T> (MainActivity.INSTANCE.LocalActivityManager.GetActivity ("CustomMyAccountPanel"), tag));

		/// <summary>
		/// ShowAccount runs on the device's thread. Pump then lets the panel fill its fields before
		/// the test reads them.
		/// </summary>
		void OpenNativeAccount ()
		{
			LaunchHome ();
			SignIn ();
			Device.Run (() => MainActivity.INSTANCE.ShowAccount ());
			Device.Pump ();
		}

		[Fact]
		public void NativeAccountSendsOnlyChangedFields ()
		{
			OpenNativeAccount ();
			Assert.Equal ("Anna Reyes", Account<TextView> (40).Text);
			Assert.Equal ("anna@example.org", Find<EditText> ("60").Text);
			Assert.Equal ("Mother of two, married 12 years", Find<EditText> ("1000").Text);
			Assert.Equal ("12 Harbor Rd", Find<EditText> ("1001").Text);
			Assert.True (Find<CheckBox> ("120").Checked);
			// The last name is changed on the server after the panel has loaded. Because it still
			// reads "Changed Elsewhere" after Save, fields left untouched were not sent back.
			Anna.Lastname = "Changed Elsewhere";

			// Account<EditText> (50) reaches the panel's own view, because the tag is shared with
			// the bottom bar. Setting it to "Annie" is what changes the server's first name.
			Device.Run (() => Account<EditText> (50).Text = "Annie");
			Run ("type 1000 Grandmother");
			Device.Tap ("Save");

			Assert.True (Says ("Account Updated"));
			Assert.Equal ("Annie", Anna.Firstname);
			Assert.Equal ("Changed Elsewhere", Anna.Lastname);
			// The text typed into view 1000 lands in the user's Dimensions at index 3.
			Assert.Equal ("Grandmother", Anna.Dimensions [3]);
			Assert.Equal ("8f83ee60d29ff4284f94e6a7e2c7f0d6", Anna.Password);
		}

		[Fact]
		public void NativeAccountStopsOnMismatchedPasswords ()
		{
			OpenNativeAccount ();
			// Views 70 and 80 take the new password and its repeat. Because they differ, Save
			// stops at a dialog and the server's password stays as captured here.
			var md5 = Anna.Password;
			Run ("type 70 newpass1");
			Run ("type 80 newpass2");
			Run ("tap Save");
			Assert.Equal ("Passwords Do Not Match", ((Android.App.AlertDialog) Device.Dialogs.Single ()).Title);
			Run ("dialog Okay");
			Assert.Equal (md5, Anna.Password);
		}

		// Take or choose a photo: resized to fit 800 x 800, compressed, uploaded, and the icon refreshed.
		[Theory]
		[InlineData ("camera", "Take Picture")]
		[InlineData ("gallery", "Choose Photo")]
		public void NativeAccountUploadsAPhoto (string source, string button)
		{
			OpenNativeAccount ();
			// A 1600 x 1200 JPEG is written to the data directory and handed to the camera or
			// gallery. Fitting it into 800 x 800 scales both sides by 0.5, giving 800 x 600.
			var photo = Path.Combine (Device.DataDir, "photo.jpg");
			using (var bitmap = new SKBitmap (1600, 1200)) {
				bitmap.Erase (SKColors.SteelBlue);
				using var data = bitmap.Encode (SKEncodedImageFormat.Jpeg, 90);
				File.WriteAllBytes (photo, data.ToArray ());
			}
			Run (source + " " + photo);
			Run ("tap " + button);

			// View 110 shows the uploaded image once its address contains /uploads/.
			Assert.True (Wait (() => Find<ImageView> ("110").Image.Contains ("/uploads/")));
			using var uploaded = SKBitmap.Decode (Server.Uploads.Values.Single ());
			Assert.Equal ((800, 600), (uploaded.Width, uploaded.Height));
			// The user's icon ends with the single upload's key, so it points at the stored file.
			Assert.EndsWith (Server.Uploads.Keys.Single (), Me.Icon);
		}

		// The HTML account page (side menu's Edit Account): updated_user saves the user, hide_panel closes it.
		[Fact]
		public void HtmlAccountPageSavesTheUpdatedUser ()
		{
			LaunchHome ();
			SignIn ();
			// The device list is cleared so the registration that follows updated_user can be
			// seen.
			Server.Devices.Clear ();
			Menu ("linearLayoutEditAccount");
			Assert.True (Wait (() => PageShown ("\"content_id\": 143,")));

			// The update is made through the API with user 1's token and stored password, just as
			// the page script would make it. The result is then sent to the app.
			PageSends ("updated_user", UserFrom ("api_user_update.php", "user_id", "1", "user_token", Anna.Token, "password_md5", Anna.Password, "firstname", "Annie"));

			Assert.True (Wait (() => Server.Devices.Any (d => d.User == 1)));
			OpenMenu ();
			// The menu's name row and the user_object preference both show the new first name.
			Assert.Equal ("Annie Reyes", Find<TextView> ("textViewUsername").Text);
			Assert.Equal ("Annie", (string) CydeRio_App.GetPrefData ("user_object") ["user_firstname"]);
			PageSends ("hide_panel");
			Assert.False (PageShown ("\"content_id\": 143,"));
		}

		// An author's profile (CydeRio_App.ViewUser, as a comment's author is tapped).
		void ViewBen ()
		{
			LaunchHome ();
			SignIn ();
			// The author comes from content 41 as the API returns it. The message and report tests
			// then expect that author to be user 2.
			var author = new User (Api ("api_content_get.php", "content_id", "41") ["content"] ["content_author"]);
			Device.Run (() => CydeRio_App.INSTANCE.ViewUser (author, CydeRio_Defaults.NOTIFICATION_TYPE.NOTIFCATION_ID_CONTENT, "/2/41"));
			Device.Pump ();
			// "var mUser = new User()" marks the user page.
			Assert.True (PageShown ("var mUser = new User()"));
		}

		[Fact]
		public void ViewingAUserSendsAMessageAndAReport ()
		{
			ViewBen ();
			PageSends ("message");
			Run ("type EditText Praying for you");
			Run ("dialog Send");
			// The message typed into the dialog's EditText is sent from user 1 to user 2.
			Assert.True (Wait (() => Server.Messages.Any (m => m.From == 1 && m.To == 2 && m.Text == "Praying for you")));

			PageSends ("report");
			// A report asks for confirmation first. Only Yes creates a report on the server.
			Assert.Equal ("Are you sure you want to flag this user?", ((Android.App.AlertDialog) Device.Dialogs.Single ()).Message);
			Run ("dialog Yes");
			Assert.True (Wait (() => Server.Reports.Any (r => r.From == 1 && r.User == 2)));

			PageSends ("close");
			Assert.False (PageShown ("var mUser = new User()"));
		}

		[Fact]
		public void ViewingAUserProfileOpensTheAccountPage ()
		{
			ViewBen ();
			// The profile action leaves the user page and opens the account page, content 143.
			PageSends ("profile");
			Assert.True (Wait (() => PageShown ("\"content_id\": 143,")));
			Assert.False (PageShown ("var mUser = new User()"));
		}
	}
}
