// Lists, content pages, the prayer wall, sharing, search and notifications. No JavaScript runs: the tests send the
// page messages the page scripts send and read what the app gave the pages.
using System;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BrateLin;
using CydeRio.Core;
using Xunit;

namespace Tests
{
	public class ContentTests : AppTest
	{
		/// <summary>
		/// Html is only the latest load of this WebView, so text from a page it showed before is
		/// ignored.
		/// </summary>
		WebView Web => Find<WebView> ("999");
		string Html => Web.Loads.Last ().Data;
		string Title => Find<TextView> ("tvToolbar").Text;
		/// <summary>
		/// The last full route the app navigated to. It tells where a navigation or redirect ended.
		/// </summary>
		string Url => CydeRio_App.INSTANCE.lastFullUrl;

		// The app's own page script or style, as the page builder reads it.
		static string Asset (string name) => File.ReadAllText (Path.Combine (Path.GetDirectoryName (typeof (ProjectMainActivity).Assembly.Location), "Assets", "HTML", name));

		void Go (string route, Func<bool> until = null)
		{
			// The route is escaped into the url parameter, so its own ? and & survive. Without a
			// condition, Go waits until Url equals the route and the WebView has a load. Callers
			// pass their own condition when the route redirects or a script must arrive.
			Run ("page cyderio://navigate_to_url?url=" + Uri.EscapeDataString (route));
			Assert.True (Wait (until ?? (() => Url == route && Web?.Loads.Count > 0)));
			Device.Pump ();
		}

		// A content page, once its page carries that content.
		void GoToContent (int id) => Go ("/2/" + id, () => Web?.Loads.LastOrDefault ()?.Data.Contains ("\"content_id\": " + id + ",") == true);

		// The app's own login page (CustomLoginPanel) after its script logged in with api_user_login.
		void PageLogIn (string email = "anna@example.org", string password = "grace123")
		{
			// The login API's user is sent as user_loggedin, as the page script does. The assert
			// first makes sure the login page is the latest load.
			var user = Api ("api_user_login.php", "username", email, "password", password) ["user"].ToString (Newtonsoft.Json.Formatting.None);
			Assert.Contains ("var backgroundContent", Html);
			Run ("page cyderio://button_action?action=user_loggedin&user=" + Uri.EscapeDataString (user));
			Assert.True (Wait (() => CydeRio_App.INSTANCE.currentUser.IsLoggedIn ()));
			Device.Pump ();
		}

		/// <summary>
		/// Joins the lit bottom-bar icons, those whose image ends in _on, with commas. With none
		/// lit it gives "", as the FAQ and My Favorites rows expect.
		/// </summary>
		string LitTab () => string.Join (",", Device.Visible ().OfType<ImageView> ().Where (i => i.Image?.EndsWith ("_on") == true).Select (i => i.Image));

		[Theory]
		[InlineData ("/12/Resources/prayer_resources", "Resources", "@drawable/nav_resources_on", "ResourcesListPanel.js", "var preSort = 'prayer_resources';")]
		[InlineData ("/12/Media/audio?pre_sort_tag=8", "Media", "@drawable/nav_media_on", "MediaListPanel.js", "var preSort = 'audio'; var preSortTagValue = 8;")]
		[InlineData ("/12/Media/video?pre_sort_tag=fight_for_your_marriage_podcast", "Media", "@drawable/nav_media_on", "MediaListPanel.js", "var preSortTagValue = \"fight_for_your_marriage_podcast\";")]
		[InlineData ("/12/Media?pre_sort_tag=8", "Media", "@drawable/nav_media_on", "MediaListPanel.js", "var preSort = '';")]
		[InlineData ("/12/FAQ", "Questions & Answers", "", "QuestionAnswerListPanel.js", "")]
		[InlineData ("/12/MyActions", "My Favorites", "", "MyActionContentListPanel.js", "headerContent.initialize({\n  \"content_id\": 144,")]
		[InlineData ("/12/Community", "Prayer Wall", "@drawable/nav_community_on", "CommunityListPanel.js", "")]
		[InlineData ("/3/Devotions", "Devotions", "@drawable/nav_devotions_on", "ContentListPanel.js", "var mBuckets = [\"Devotions\"]; var mTags = [];")]
		public void ListsBuildTheirPageAndRefreshOnPullAndPush (string route, string title, string tab, string script, string variables)
		{
			LaunchHome ();
			LogIn ();
			Assert.True (Wait (() => CydeRio_App.INSTANCE.currentUser.IsLoggedIn ()));
			Go (route);

			Assert.Equal (title, Title);
			Assert.Equal (tab, LitTab ());
			Assert.Contains (Asset (script), Html);
			Assert.Contains (variables, Html);
			// Only routes with audio? or video? get preSortTagValue. /12/Media?pre_sort_tag=8 gets
			// an empty preSort and no tag value.
			Assert.Equal (route.Contains ("audio?") || route.Contains ("video?"), Html.Contains ("var preSortTagValue"));

			// A pull must call window.refresh() once and stop the spinner. The push defined next
			// adds a second refresh.
			Run ("pull swipeRefresh");
			var push = "push {\"title\":\"New\",\"message\":\"A new devotion\",\"url\":\"/2/12\"}";
			Assert.Equal (1, Web.Scripts.Count (s => s == "window.refresh();"));
			Assert.False (Find<Android.Support.V4.Widget.SwipeRefreshLayout> ("swipeRefresh").Refreshing);
			Run (push);
			Assert.True (Wait (() => Web.Scripts.Count (s => s == "window.refresh();") == 2));

			// Opened again (the panel is reused), a push still refreshes it once.
			GoToContent (10);
			Go (route);
			var refreshes = Web.Scripts.Count (s => s == "window.refresh();");
			Run (push);
			Assert.True (Wait (() => Web.Scripts.Count (s => s == "window.refresh();") > refreshes));
			Device.Pump ();
			Assert.Equal (refreshes + 1, Web.Scripts.Count (s => s == "window.refresh();"));
			Assert.Empty (Device.Errors);
		}

		// A content without a bucket takes its category as title; favorites whose header fails are built without it.
		[Fact]
		public void PagesBuildWithoutABucketOrAHeader ()
		{
			// Content 30 loses its buckets, so its title falls back to its category, Audio.
			// Removing content 144, the My Favorites header, makes that page carry headerContent
			// null.
			Server.Contents.Single (c => c.Id == 30).Buckets.Clear ();
			Server.Contents.RemoveAll (c => c.Id == 144);
			LaunchHome ();
			GoToContent (30);
			Assert.Equal ("Audio", Title);

			Go ("/12/MyActions");
			Assert.Contains ("var headerContent = null;", Html);
			Assert.Contains (Asset ("MyActionContentListPanel.js"), Html);
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void TheContentListsSortOptionIsPickedFromThePage ()
		{
			LaunchHome ();
			Go ("/3/Content");
			// The page is given its sort options through setSortTypes. option_selected with index
			// 0 picks "All".
			Assert.True (Wait (() => Web.Scripts.Contains ("setSortTypes([{\"name\":\"All\",\"index\":0}]);")));
			Assert.Equal ("Content", Title);

			Run ("page cyderio://option_selected?option_index=0");
			Run ("page cyderio://button_action?action=on_content_press&id=10");
			var panel = Device.Run (() => MainActivity.INSTANCE.LocalActivityManager.GetActivity ("CustomContentListHtmlPanel"));
			// The panel's private mSortOption field is read through reflection, so renaming that
			// field breaks this test. The route stays /3/Content after the content press.
			var picked = (SortType) panel.GetType ().GetField ("mSortOption", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (panel);
			Assert.Equal ("All", picked.Name);
			Assert.Equal ("/3/Content", Url);
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void AContentPageShowsItsContentAndActsOnItsPage ()
		{
			LaunchHome ();
			GoToContent (30);
			Assert.Equal ("Media", Title);
			Assert.Equal ("@drawable/nav_media_on", LitTab ());
			Assert.Contains (Asset ("ContentPage.js"), Html);
			Assert.Contains ("setSortTypes([{\"name\":\"All Comments\",\"index\":0},{\"name\":\"My Comments\",\"index\":1}]);", Web.Scripts);

			// audio_play sets currentlyPlayingContent to content 30, and audio_stop clears it to
			// null.
			Run ("page cyderio://button_action?action=audio_play&id=30");
			Assert.Equal (30, ProjectMainActivity.PINSTANCE.currentlyPlayingContent?.Id);
			Run ("page cyderio://button_action?action=audio_stop&id=30");
			Assert.Null (ProjectMainActivity.PINSTANCE.currentlyPlayingContent);

			Run ("page cyderio://login");
			PageLogIn ();
			// After a login from the page, the page gets setAppUser with user 1 and a script that
			// ends in reembed().
			Assert.True (Wait (() => Web.Scripts.Any (s => s.StartsWith ("setAppUser({\"user_id\":1,") && s.EndsWith ("reembed();"))));

			Run ("tap menuButton");
			Run ("tap linearLayoutMenuLogout");
			// thread_parent=1 opens the conversation script. The load is complete once
			// setThreadParent(1) has run. That page shows no progress bar and no lit tab.
			Go ("/2/10?thread_parent=1", () => Web?.Scripts.Contains ("setThreadParent(1);") == true);
			Assert.Contains (Asset ("Conversation.js"), Html);
			Assert.Null (Find<ProgressBar> ("888"));
			Assert.Equal ("", LitTab ());
			Run ("page cyderio://login");
			PageLogIn ();
			Assert.True (Wait (() => Web.Scripts.Any (s => s.StartsWith ("setAppUser({\"user_id\":1,") && s.EndsWith ("reembed();"))));

			// Content 42 doesn't stay on its own route: the app lands on /12/Community, the Prayer
			// Wall.
			Go ("/2/42", () => Url == "/12/Community" && Title == "Prayer Wall");
			Assert.Contains (Asset ("CommunityListPanel.js"), Html);
			Assert.Empty (Device.Errors);
		}

		/// <summary>
		/// contact_us treats its data as a route and navigates. The form actions open their URL in
		/// the browser and stay on /2/10. submit_guest_devotion, with empty data, neither navigates
		/// nor opens anything.
		/// </summary>
		[Theory]
		[InlineData ("contact_us", "/2/141", "/2/141", null)]
		[InlineData ("submit_testimony", "https://forms.example/testimony", "/2/10", "https://forms.example/testimony")]
		[InlineData ("update_family_challenge", "http://forms.example/challenge", "/2/10", "http://forms.example/challenge")]
		[InlineData ("submit_guest_devotion", "", "/2/10", null)]
		public void ContactLinksOpenTheBrowserOrARoute (string action, string data, string route, string browser)
		{
			LaunchHome ();
			Go ("/2/10");
			Run ("page cyderio://button_action?action=" + action + "&data=" + Uri.EscapeDataString (data));
			Assert.True (Wait (() => Url == route));
			// Only ActionView intents count as a browser opening. Null is expected when there is
			// none.
			Assert.Equal (browser, Device.ExternalIntents.SingleOrDefault (i => i.Action == Android.Content.Intent.ActionView)?.Data?.ToString ());
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void TheOwnerEditsAndDeletesAPostFromItsPage ()
		{
			LaunchHome ();
			LogIn ();
			GoToContent (40);
			Assert.Equal ("Prayer Wall", Title);
			// A contentId that isn't a number opens no dialog.
			Run ("page cyderio://content_owner_prompt?contentId=abc");
			Assert.Empty (Device.Dialogs);

			Run ("page cyderio://content_owner_prompt?contentId=40");
			Assert.Equal (new [] { "Edit Post", "Delete Post", "Cancel" }, ((Android.App.AlertDialog) Device.Dialogs.Single ()).Items);
			// Edit Post opens the edit form with the post in contentToEdit, and back removes that
			// form again.
			Run ("dialog Edit Post");
			Assert.Contains ("var contentToEdit = new Content(); contentToEdit.initialize({\"content_id\":40,", Html);
			Run ("back");
			Assert.DoesNotContain ("contentToEdit", Html);

			Run ("page cyderio://content_owner_prompt?contentId=40");
			// Delete Post removes content 40 on the server and returns to the Prayer Wall list.
			Run ("dialog Delete Post");
			Assert.True (Wait (() => Url == "/12/Community" && Title == "Prayer Wall"));
			Assert.DoesNotContain (Server.Contents, c => c.Id == 40);
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void DeletingSomeoneElsesPostShowsTheServersAnswerAndStays ()
		{
			LaunchHome ();
			LogIn ();
			GoToContent (41);
			Run ("page cyderio://content_owner_prompt?contentId=41");
			// The server's refusal is shown in tv_message, and the app stays on /2/41 with the
			// post kept.
			Device.PickDialog ("Delete Post");
			Assert.True (Wait (() => Find<TextView> ("tv_message")?.Text == "You can only delete your own posts"));
			Assert.Equal ("/2/41", Url);
			Assert.Contains (Server.Contents, c => c.Id == 41);
		}

		[Fact]
		public void ThePrayerWallLogsInAndPostsThroughItsForm ()
		{
			LaunchHome ();
			// Tapping the view tagged 50 opens the Prayer Wall, the same title the title check
			// waits for.
			Run ("tap 50");
			Assert.True (Wait (() => Title == "Prayer Wall"));
			Run ("page cyderio://login");
			PageLogIn ();
			Assert.True (Wait (() => Web.Scripts.Any (s => s.StartsWith ("setAppUser({\"user_id\":1,") && s.EndsWith ("reembed();"))));

			Run ("page cyderio://button_action?action=community_create_content");
			// A new post opens the create form with contentToEdit null. close_modal closes it
			// again.
			Assert.Contains ("var contentToEdit = null;", Html);
			Assert.Contains (Asset ("CommunityCreatePanel.js"), Html);
			Run ("page cyderio://button_action?action=close_modal");
			Assert.DoesNotContain ("contentToEdit", Html);

			Run ("page cyderio://button_action?action=community_create_content");
			// The post is created through the API as user 1, as the form would create it.
			// Navigating to the new post closes the form, and the post appears in the Community
			// list.
			var post = Api ("api_content_create.php", "user_id", "1", "user_token", "5f1c0a9e2b7d4c38", "bucket", "Community", "tag", "PrayerRequest", "name", "Pray for Sam", "description", "Surgery on Monday") ["content"];
			Go ("/2/" + post ["content_id"], () => Web?.Loads.LastOrDefault ()?.Data.Contains ("Pray for Sam") == true);
			Assert.DoesNotContain ("contentToEdit", Html);
			Assert.Contains (Api ("api_content_list.php", "buckets", "Community") ["contents"], c => (string) c ["content_name"] == "Pray for Sam");
			Assert.Empty (Device.Errors);
		}

		[Theory]
		[InlineData (true)]
		[InlineData (false)]
		public void SharingRecordsTheShareAndSendsTheText (bool loggedIn)
		{
			LaunchHome ();
			if (loggedIn)
				LogIn ();
			Go ("/2/10");
			Run ("page cyderio://button_action?action=content_share&id=10&url=" + Uri.EscapeDataString ("https://www.app-portal.example/devotion/held-in-his-hands") + "&title=Held%20In%20His%20Hands&desc=You%20are%20held.");

			// The share intent carries the title as subject and "desc url" as text, with one space
			// between the description and the link.
			var share = Device.ExternalIntents.Single ();
			Assert.Equal (Android.Content.Intent.ActionSend, share.Action);
			Assert.Equal ("text/plain", share.Type);
			Assert.Equal ("Held In His Hands", share.GetStringExtra (Android.Content.Intent.ExtraSubject));
			Assert.Equal ("You are held. https://www.app-portal.example/devotion/held-in-his-hands", share.GetStringExtra (Android.Content.Intent.ExtraText));
			// Server is locked while its action list is read. A share action is recorded only for
			// a logged-in user, so the logged-out case checks once, with no wait.
			Func<bool> shared = () => { lock (Server) return Server.Actions.Any (a => a.Content == 10 && a.Type == Custom_App.ACTION_SHARE); };
			Assert.Equal (loggedIn, loggedIn ? Wait (shared) : shared ());
		}

		[Fact]
		public void SearchOpensFromTheMenuAndReopensOnReturn ()
		{
			LaunchHome ();
			Run ("tap menuButton");
			Run ("tap linearLayoutMenuSearch");
			Assert.True (Wait (() => Title == "Search"));
			Assert.Contains (Asset ("SearchPanel.js"), Html);
			var page = Web;

			// launch brings the app back. Search is then built again in a new WebView with exactly
			// one load, under the route /12/SearchRejoice.
			Run ("launch");
			Assert.True (Wait (() => Web != page && Web?.Loads.Count == 1));
			Assert.Equal ("/12/SearchRejoice", Url);
			Assert.Contains (Asset ("SearchPanel.js"), Html);
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void NotificationsAskForALoginThenOpenTheList ()
		{
			LaunchHome ();
			// Tapping notifications while logged out shows the login page. After the login the app
			// goes on to the notifications route.
			Run ("tap notificationsButton");
			PageLogIn ();
			Assert.True (Wait (() => Url == "/12/CustomMyNotifications" && Title == "My Notifications"));
			Assert.Contains (Asset ("CustomNotificationsPanel.js"), Html);

			Device.Run (() => MainActivity.INSTANCE.ShowNotifications ());
			// ShowNotifications opens the native list with three rows. Two rows carry the unviewed
			// mark, and the expected title colours are white, white and then grey.
			Assert.True (Wait (() => Find<ListView> ("lv_notifications")?.Adapter?.Count == 3));
			var rows = Device.Visible ().OfType<TextView> ().Where (t => NameIs (t, "notification_title")).ToList ();
			var marks = Device.Visible ().OfType<ImageView> ().Count (i => NameIs (i, "notification_unviewed"));
			Assert.Equal ("Ben Carter commented on your post", rows [0].Text);
			Assert.Equal (2, marks);
			Assert.Equal (new [] { Android.Graphics.Color.White, Android.Graphics.Color.White, Android.Graphics.Color.Rgb (190, 190, 190) }, rows.Select (r => r.TextColor).ToArray ());
			Assert.Empty (Device.Errors);
		}

		/// <summary>
		/// Looks up the resource id by name through reflection. An unknown name makes GetField
		/// return null, and GetValue then throws.
		/// </summary>
		static bool NameIs (View v, string name) => v.Id == (int) typeof (Resource.Id).GetField (name).GetValue (null);

		[Fact]
		public void TheToolbarFollowsTheUsersCountAndIcon ()
		{
			LaunchHome ();
			var badge = MainActivity.INSTANCE.FindViewById<ImageView> (Resource.Id.tvNotificationsCount);
			var avatar = MainActivity.INSTANCE.FindViewById<ImageView> (Resource.Id.customviewuser_image);
			Assert.NotEqual (ViewStates.Visible, badge.Visibility);

			LogIn ();
			// After the login the badge becomes visible, and the avatar loads from
			// Confg.S3_IMAGEBUCKET_LOCATION plus the user's image path.
			Assert.True (Wait (() => badge.Visibility == ViewStates.Visible));
			Assert.Equal (Confg.S3_IMAGEBUCKET_LOCATION + "users/anna.jpg", avatar.Image);

			// With every notification marked viewed on the server, the next push reloads the count
			// and hides the badge.
			lock (Server)
				Server.Notifications.ForEach (n => n.Viewed = true);
			Run ("push {\"title\":\"Hi\",\"message\":\"Hello\",\"url\":\"/2/10\"}");
			Assert.True (Wait (() => badge.Visibility == ViewStates.Invisible));

			Run ("tap linearLayoutMenuLogout");
			// Logging out clears the avatar image and the current user.
			Assert.True (Wait (() => avatar.Image == null && !CydeRio_App.INSTANCE.currentUser.IsLoggedIn ()));
			Assert.Empty (Device.Errors);
		}
	}
}
