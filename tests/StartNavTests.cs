// The start, ministry links, the bottom bar, the side menu and loading messages, driven as a user.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Host;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BrateLin;
using CydeRio.Core;
using CydeRio.UI.CoreV5;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Drives the app as a user would through the AppTest host, launching it cold or with a link,
	/// tapping the bottom bar and side menu, and reading back what the page area's web view last
	/// loaded. Page reduces that last load to a route, and Shows waits for the route, pumps the
	/// device, then asserts it again, so a page that appears and is then replaced still fails. Lit
	/// checks highlighting by comparing each bottom bar label's text color with the selected color.
	/// Most tests end by asserting Device.Errors is empty.
	/// </summary>
	public class StartNavTests : AppTest
	{
		/// <summary>
		/// Every link test appends its path after this root's trailing slash.
		/// </summary>
		const string M = "https://www.ministry.example/";

		// The page area's web view (not a popup's or the promotional popup's).
		static WebView PageView () => Device.Run (() => {
			var area = Device.Find ("pageContainer");
			// The first visible web view whose parent chain reaches pageContainer wins, and null
			// comes back when none is visible.
			return Device.Visible ().OfType<WebView> ().FirstOrDefault (w => {
				// The walk ends when a parent is not a View, because the cast then yields null,
				// and the web view is rejected.
				for (var p = w.Parent as View; p != null; p = p.Parent as View)
					if (p == area) return true;
				return false;
			});
		});

		// What the page area shows: "/2/ID" for a content page, else the route its page was built for.
		static string Page ()
		{
			// With no page web view, or one that has loaded nothing yet, Page returns null, which
			// matches no route, so Shows keeps waiting.
			var load = PageView ()?.Loads.LastOrDefault ();
			if (load == null) return null;
			// A load whose data holds the content initializer with a numeric id, such as
			// "content_id": 100, yields "/2/100". Any other load reports its BaseUrl.
			var c = Regex.Match (load.Data, "var mContent = new Content\\(\\); mContent.initialize\\(\\{\\s*\"content_id\":\\s*(\\d+)");
			return c.Success ? "/2/" + c.Groups [1].Value : load.BaseUrl;
		}

		// Waits for the page area to show page, then for the app to settle, and checks that it stays.
		void Shows (string page)
		{
			Wait (() => Page () == page);
			// Pumping lets queued work run before the second check, which catches a redirect that
			// replaces the awaited page.
			Device.Pump ();
			Assert.Equal (page, Page ());
		}

		// Starts the app and waits for its home page.
		void Start ()
		{
			Launch ();
			// The home page is content 100, so Start returns only once it is shown.
			Shows ("/2/100");
		}

		// The bottom bar's highlighted labels (tags 12..52).
		string Lit () => string.Join (",", new [] { "12", "22", "32", "42", "52" }
			.Where (t => Find<TextView> (t).TextColor.Equals (ImageNavButton.SELECTEDCOLOR)));

		/// <summary>
		/// Returns the text of the last visible tv_message inside a LoadingPanel. Tests treat null
		/// as the message being hidden.
		/// </summary>
		static string Loading () => Device.Run (() => Device.Visible ().OfType<TextView> ()
			.LastOrDefault (t => t.Id == Resource.Id.tv_message && t.Context is LoadingPanel)?.Text);

		/// <summary>
		/// Returns the Wait result rather than asserting, so callers assert it. The menu counts as
		/// closed once menuContainer can no longer be found.
		/// </summary>
		bool MenuClosed () => Wait (() => Find<LinearLayout> ("menuContainer") == null);

		// Job 1
		[Fact]
		public void Start_SplashThenHomeWithToolbarBarMenuAndPlayer ()
		{
			Start ();

			// Once the splash is gone, exactly one activity remains, and it must be the main one.
			Assert.IsType<ProjectMainActivity> (Assert.Single (Device.Activities));
			var toolbar = Find<TextView> ("tvToolbar");
			Assert.Equal ("Home", toolbar.Text);
			Assert.Equal ("Fonts/Roboto-Regular.ttf", toolbar.Typeface.Name);
			Assert.Equal ("@drawable/nav_home", Find<ImageView> ("11").Image);
			// Only the Home label, tag 12, carries the selected color on start.
			Assert.Equal ("12", Lit ());
			Assert.True (ProjectMainActivity.PINSTANCE.isBound);
			// The login row does not exist until the menu is opened, and a logged-out user then
			// sees it.
			Assert.Null (Find<LinearLayout> ("linearLayoutMenuLogin"));
			Run ("tap menuButton");
			Assert.NotNull (Find<LinearLayout> ("linearLayoutMenuLogin"));
			Assert.Empty (Device.Errors);
		}

		// Job 2
		[Fact]
		public void Links_OpenTheSeriesListColdAndWhileRunning ()
		{
			Launch (M + "devotions/nora_cares");
			// A series link started cold opens the series route itself, not the home page first.
			Shows ("/12/Devotions/nora_cares");
			// The series page script carries its preset tag. It is 0 here and 2 for the kids slug,
			// and the Devotions button later resets it to -1.
			Assert.Contains ("var preSortTagId = 0;", PageView ().Loads.Last ().Data);
			// A series link lights the Devotions label, tag 22.
			Assert.Equal ("22", Lit ());

			// "open" hands the link to the app that is already running.
			Run ("open " + M + "devotions/nora_cares_for_kids");
			Shows ("/12/Devotions/nora_cares_for_kids");
			Assert.Contains ("var preSortTagId = 2;", PageView ().Loads.Last ().Data);
			Run ("tap 20");
			Assert.Contains ("var preSortTagId = -1;", PageView ().Loads.Last ().Data);
		}

		// Every branch of ProjectMainActivity.CheckWasLaunchedFromUrl; slugs are looked up on the server.
		[Theory]
		[InlineData ("devotions", "/12/Devotions", false)]
		[InlineData ("devotions/standing_firm_mens_devotional", "/12/Devotions/standing_firm_mens_devotional", false)]
		[InlineData ("devotion/11", "/2/11", false)]
		[InlineData ("devotion/held-in-his-hands", "/2/10", false)]
		[InlineData ("devotion/held-in-his-hands", "/2/10", true)]
		[InlineData ("devotion/no-such-devotion", "/12/Devotions", false)]
		[InlineData ("devotion/no-such-devotion", "/12/Devotions", true)]
		[InlineData ("resources/prayer_resources", "/12/Resources/prayer_resources", false)]
		[InlineData ("resources/questions_and_answers", "/12/FAQ", false)]
		[InlineData ("resource/21", "/2/21", false)]
		[InlineData ("resource/praying-through-hard-times", "/2/20", true)]
		[InlineData ("resource/no-such-resource", "/12/Resources", true)]
		[InlineData ("media/audio", "/12/Media/audio?pre_sort_tag=", false)]
		[InlineData ("media/audio/fight_for_your_marriage_podcast", "/12/Media/audio?pre_sort_tag=fight_for_your_marriage_podcast", false)]
		[InlineData ("media/video", "/12/Media/video?pre_sort_tag=", true)]
		[InlineData ("media", "/12/Media", false)]
		[InlineData ("media/session/31", "/2/31", false)]
		[InlineData ("media/session/ffym-episode-12", "/2/30", true)]
		[InlineData ("media/session/no-such-session", "/12/Media", false)]
		[InlineData ("media/session/no-such-session", "/12/Media", true)]
		[InlineData ("contact", "/2/141", false)]
		[InlineData ("submit/testimony", "/2/75", true)]
		[InlineData ("submit/devotion", "/2/74", false)]
		[InlineData ("sharewall/41", "/12/Community", false)]
		[InlineData ("freecd", "/2/1", true)]
		[InlineData ("devotional", "/2/100", true)]
		public void Links_EachBranchOpensItsPage (string path, string shown, bool coldStart)
		{
			// Each row runs either cold, with the link as the launch URL, or warm, after the home
			// page is shown, so both entry paths are covered.
			if (coldStart)
				Launch (M + path);
			else {
				Start ();
				Run ("open " + M + path);
			}

			// Unknown slugs fall back to their section's list route, as the "no-such" rows show.
			Shows (shown);
			// No external intent means the link was handled inside the app and not passed to a
			// browser.
			Assert.Empty (Device.ExternalIntents);
			Assert.Empty (Device.Errors);
		}

		// Job 3
		[Fact]
		public void BottomBar_EachButtonOpensAndLightsItsPage ()
		{
			Start ();
			// Each tuple is a button tag, its route and its toolbar title. Home comes last, so the
			// loop ends where it began.
			foreach (var (tag, route, section) in new [] { ("20", "/12/Devotions", "Devotions"), ("30", "/12/Resources", "Resources"),
				("40", "/12/Media", "Media"), ("50", "/12/Community", "Prayer Wall"), ("10", "/2/100", "Home") }) {
				Run ("tap " + tag);
				Shows (route);
				Assert.Equal (section, Find<TextView> ("tvToolbar").Text);
				// A label's tag is its button tag plus 2, so tapping "40" must light exactly "42".
				Assert.Equal ((int.Parse (tag) + 2).ToString (), Lit ());
			}
			// After Home is tapped, the community icon shows its off image, and tapping its button
			// switches it to the on image.
			Assert.Equal ("@drawable/nav_community_off", Find<ImageView> ("51").Image);
			Run ("tap 50");
			Assert.Equal ("@drawable/nav_community_on", Find<ImageView> ("51").Image);
		}

		// Pages opened from links in pages light their bucket's button (SetPage) or clear the bar.
		[Theory]
		[InlineData ("/2/11", "22")]
		[InlineData ("/3/Media", "42")]
		[InlineData ("/12/FAQ", "")]
		[InlineData ("/2/141", "")]
		[InlineData ("/2/40?thread_parent=3", "")]
		public void BottomBar_FollowsPagesOpenedOtherwise (string url, string lit)
		{
			Start ();
			Run ("tap 30");
			Shows ("/12/Resources");
			// The url is escaped so that a "?" or "=" inside it, as in "/2/40?thread_parent=3",
			// stays within the url parameter.
			Run ("page cyderio://navigate_to_url?url=" + Uri.EscapeDataString (url));

			// Lit is passed as the failure message so a mismatch shows which labels were lit.
			Assert.True (Wait (() => Lit () == lit), Lit ());
			// lastFullUrl holds the unescaped url, query included.
			Assert.Equal (url, CydeRio_App.INSTANCE.lastFullUrl);
			Assert.Empty (Device.Errors);
		}

		// Job 4
		[Fact]
		public void SideMenu_ShowsTheUserAfterLoginAndNotAfterLogout ()
		{
			Start ();
			Run ("tap menuButton");
			Assert.Equal ("Version 1.0 #1", Find<TextView> ("textViewVersion").Text);
			Assert.Null (Find<LinearLayout> ("linearLayoutEditAccount"));
			Assert.Null (Find<LinearLayout> ("linearLayoutMenuLogout"));

			Run ("tap menuButton");
			LogIn ();
			// Login finishes asynchronously, so the username row is polled until it shows.
			Assert.True (Wait (() => Find<TextView> ("textViewUsername")?.Text == "Anna Reyes"));
			Assert.EndsWith ("users/anna.jpg", Find<ImageView> ("imageViewUser").Image);
			Assert.Null (Find<LinearLayout> ("linearLayoutMenuLogin"));
			Run ("tap linearLayoutEditAccount");
			Assert.True (MenuClosed ());
			// Edit account opens the web view tagged 999 on content 143 after the menu closes.
			Assert.True (Wait (() => Find<WebView> ("999").Loads.LastOrDefault ()?.Data.Contains ("\"content_id\": 143") == true));

			Run ("back");
			Run ("tap menuButton");
			Run ("tap linearLayoutMenuLogout");
			// Logout clears the current user before the menu is confirmed closed.
			Assert.False (CydeRio_App.INSTANCE.currentUser.IsLoggedIn ());
			Assert.True (MenuClosed ());
			Run ("tap menuButton");
			Assert.NotNull (Find<LinearLayout> ("linearLayoutMenuLogin"));
			Assert.Null (Find<TextView> ("textViewUsername"));
			Assert.Empty (Device.Errors);
		}

		// App rows navigate and close the menu; web rows open the browser with their configured link.
		[Theory]
		[InlineData ("linearLayoutMenuSearch", "/12/SearchRejoice", null)]
		[InlineData ("linearLayoutMenuContactUs", "/2/73", null)]
		[InlineData ("linearLayoutMenuQA", "/12/FAQ", null)]
		[InlineData ("imageButtonAbout", "/2/9", null)]
		[InlineData ("textViewLearnMore", null, "http://www.vendor-apps.example/")]
		[InlineData ("linearLayoutMenuDonate", null, "https://www.ministry.example/donate")]
		[InlineData ("linearLayoutMenuStore", null, "https://www.ministry.example/store")]
		[InlineData ("linearLayoutMenuEvents", null, "https://www.ministry.example/events")]
		public void SideMenu_RowsOpenTheirDestination (string row, string route, string web)
		{
			Start ();
			Run ("tap menuButton");
			// Run returns the screen transcript, and a row that leaves the app ends it with the
			// VIEW intent line.
			var screen = Run ("tap " + row);

			if (route != null) {
				// App rows must close the menu and record their route as lastFullUrl.
				Assert.True (MenuClosed ());
				Assert.Equal (route, CydeRio_App.INSTANCE.lastFullUrl);
			} else
				Assert.EndsWith ("\nintent: android.intent.action.VIEW " + web + "\n", screen);
		}

		// Job 5
		[Fact]
		public void Loading_LoginShowsChangesAndHidesTheMessage ()
		{
			Start ();
			Run ("tap menuButton");
			Run ("tap linearLayoutMenuLogin");
			Run ("type UserID anna@example.org");
			Run ("type Password grace123");

			// The tap and the read share one Device.Run, so "Logging In" is caught before the
			// login result replaces it.
			Assert.Equal ("Logging In", Device.Run (() => { Device.Tap ("tv_login"); return Loading (); }));
			Assert.True (Wait (() => Loading () == "Login Complete"));
			// The completion message hides after one second of device time.
			Device.Advance (TimeSpan.FromSeconds (1));
			Assert.True (Wait (() => Loading () == null));
		}

		// A missing content's message (change-and-hide) stays until its delay ends.
		[Fact]
		public void Loading_AMessageStaysForItsDelay ()
		{
			const string message = "Content not found";
			Start ();
			Device.Page ("cyderio://navigate_to_url?url=/2/999");

			Assert.True (Wait (() => Loading () == message));
			// The message outlasts two seconds and is gone after three, so the delay lies between
			// them.
			Device.Advance (TimeSpan.FromSeconds (2));
			Assert.Equal (message, Loading ());
			Device.Advance (TimeSpan.FromSeconds (1));
			Assert.True (Wait (() => Loading () == null));
		}
	}
}
