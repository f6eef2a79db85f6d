/*
 * Builds this app's layer on top of the CydeRio_App base: it fills the static Confg settings,
 * shows the login sheet, and builds the app's own user and services objects. It also maps custom
 * URL options and content requests to the Android panel activity that should show them. Each panel
 * is resolved through AndroidTools.GetActivityFromString and given its layout before any data is
 * loaded into it. It is then shown either as a full page (ChangePage) or as a slide-up sheet
 * (ShowMessage). Login state in mUser decides whether the promotional popup appears, whether setup
 * syncs the last login date, and whether notifications open directly or go through login first.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using CydeRio.Core;
using BrateLin;
using CydeRio.UI.CoreV5;
using static BrateLin.ProjectMainActivity;
using Newtonsoft.Json.Linq;
using App.Shared;
using Android.App;
using Android.Graphics;
using static CydeRio.UI.CoreV5.LoginPanel;

namespace CydeRio.Core
{
    public class Custom_App : CydeRio_App
	{
		/// <summary>
		/// Numeric action codes sent to the services layer; CustomWebviewPanel.ShareContent passes
		/// ACTION_SHARE to CompleteAction when a logged-in user shares.
		/// </summary>
		public const int ACTION_COMPLETE = 1;
		public const int ACTION_FAVORITE = 2;
		public const int ACTION_SHARE = 3;
		public const int ACTION_DISCUSS = 4;
        public const int ACTION_USER_CREATE = 5;
		public const int ACTION_PRAY = 6;
		public const int ACTION_LISTENED = 7;
		public const int ACTION_START_ITERATOR = 8;
		public const int ACTION_COMPLETE_ITERATOR = 9;
		public const int ACTION_JOURNAL = 10;

		/// <summary>
		/// Bucket names are matched as exact, case-sensitive strings in the
		/// CreateAndShowCustomPanel switch and compared against aBuckets[0] in GetSortList.
		/// </summary>
		public const string BUCKET_DEVOTIONS = "Devotions";
		public const string BUCKET_RESOURCES = "Resources";
		public const string BUCKET_TESTIMONIES = "Testimonies";
		public const string BUCKET_MEDIA = "Media";
		public const string BUCKET_COMMUNITY = "Community";
		public const string BUCKET_COMMUNITY_DISABLED = "CommunityDISABLED";
		public const string BUCKET_FAQ = "FAQ";
		public const string BUCKET_ADMIN_SPECIAL = "AdminSpecial";
		public const string BUCKET_PRODUCTS = "Products";
		public const string BUCKET_TRACK_DAYS = "Task";
		public const string BUCKET_TRACKS = "Module";

		public const string BUCKET_SITE_CONTENT = "SiteContent";
		public const string BUCKET_CONTENT = "Content";

		public const string TAGTYPE_SORT = "Sort";
		public const string TAGTYPE_COMMUNITY = "Community";
		public const string TAGTYPE_CALL_TO_ACTIONS = "CallToActions";

		public const string TAG_GENERAL_SHARE = "GeneralShare";
		public const string TAG_PRAYER_REQUEST = "PrayerRequest";
		public const string TAG_PHYSICAL_HEALING_REQUEST = "PhysicalHealingRequest";
		public const string TAG_COURT_DATE = "CourtDate";

		public const string TAG_EVDATO_CARES_KIDS = "Evdato Cares For Kids";
		public const string TAG_FOR_MEN = "For Men";
		public const string TAG_FOR_WOMEN = "For Women";
		public const string TAG_ARTICLE_PDF = "Article and PDF";
		public const string TAG_MONTHLY_NEWSLETTER = "Monthly Newsletter";

		public const string TAG_DIVORCE = "Divorce";
		public const string TAG_CHEATING = "Cheating";
		public const string TAG_FORGIVENESS = "Forgiveness";

		public const string TAG_TESTIMONY = "Testimonies";
		public const string TAG_FAVORITE_TODAYS_DEVO = "FavoriteTodaysDevotional";
		public const string TAG_FIND_LOCAL_CHURCH = "Find Local Church";
		public const string TAG_ACCEPTED_CHRIST = "Accepted Christ";
		public const string TAG_SHARE_MY_TESTIMONY = "Share My Testimony";
		public const string TAG_SUBMIT_GUEST_DEVO = "Submit Guest Devotional";
		public const string TAG_VISIT_BOOKSTORE = "Visit Bookstore";

		public const string TAG_AUDIO = "Audio";
		public const string TAG_VIDEO = "Video";
		public const string TAG_FFYM_PODCAST = "Fight For Your Marriage Podcast";
		public const string TAG_REJOICE_POMPANO = "Rejoice Pompano";
		public const string TAG_CONFERENCE_CALL = "Conference Call";

		public const string TAG_GENERAL_RESOURCE = "General Resources";
		public const string TAG_PRAYER_RESOURCE = "Prayer Resources";
		public const string TAG_QUESTION_ANSWER = "Question Answer";
		public const string TAG_GALREVO_CARES = "Evdato Cares";
		public const string TAG_STANDING_FIRM_MENS_DEVOTION = "Standing Firm Mens Devotion";
		public const string TAG_HIDE_GODS_WORD_IN_YOUR_HEART = "Hide Gods Word In Your Heart";
		public const string TAG_GALREVO_LE_IMPORTA = "Galrevo Le Importa";

		public const string TAG_SHOW_IN_HEADER = "Show In Header";
		public const string TAG_FEATURED_BOOKSTORE = "Featured Bookstore";

		public const int METAKEY_SECTION_TITLE_OVERRIDE = 1;

		/// <summary>
		/// Custom URL options checked in CreateAndShowCustomPanel; Hud_OnNotifications builds the
		/// path "/12/CustomMyNotifications" from CUSTOMURL_MYNOTIFICATIONS.
		/// </summary>
		public const string CUSTOMURL_LOGIN = "Login";
		public const string CUSTOMURL_HOME = "Home";
		public const string CUSTOMURL_EDIT_MY_ACCOUNT = "EditMyAccount";
		public const string CUSTOMURL_CONTACT_US = "ContactUs";
		public const string CUSTOMURL_MYNOTIFICATIONS = "CustomMyNotifications";
		public const string CUSTOMURL_COMMUNITY_CREATE = "CommunityCreate";
		public const string CUSTOMURL_CONTENTITERATOR = "I Am A Placeholder";
		public const int ACTION_COMPLETEITERATOR = 0;

		public static bool IsIPhoneX = false;
		/// <summary>
		/// Read by SetConfig when it builds APP_SHARE_LOCATION, so it has to be assigned before
		/// SetConfig runs to have any effect.
		/// </summary>
		public static string ServerLocation = "";

		/// <summary>
		/// The most recently built instance becomes CINSTANCE, which CreateAndShowCustomPanel uses
		/// to open the community create sheet.
		/// </summary>
		public Custom_App()
		{
			CINSTANCE = this;
		}

		public static Custom_App CINSTANCE;

		/// <summary>
		/// Declared with new, so it hides the base SetConfig instead of overriding it; these values
		/// are applied only when the call is made through Custom_App.
		/// </summary>
		public new static void SetConfig()
		{
			//DEV SERVER
			Confg.IMAGE_TYPE = CydeRio_Defaults.IMAGE_TYPES.IMAGE_TYPE_S3;
			// Every setting is a plain assignment, so when one is assigned twice the last
			// assignment wins.
			Confg.APP_ID = "1";
			Confg.APP_KEY = "YOUR_APP_KEY";

			Confg.APP_API_ROOT = "https://dev-server.example/";
			Confg.APP_API_SECURELOCATION = "https://dev-server.example/";
			Confg.APP_API_HEADERS = "dev-server.example";

			//THIS IS THE PRODUCTION LOCATION
			Confg.APP_API_ROOT = "https://www.app-portal.example/";
			Confg.APP_API_SECURELOCATION = "https://www.app-portal.example/";
			Confg.APP_API_HEADERS = "app-portal.example";

			Confg.APP_OPENURL = "/12/Home";
			// The API, embed and stylesheet locations are built from APP_API_ROOT as it stands at
			// this point, so they follow the second root assignment above.
			Confg.APP_API_LOCATION = Confg.APP_API_ROOT + "cyderio_api_v2/";
			Confg.APP_SHARE_LOCATION = ServerLocation + "/"; 
			Confg.APP_EMBEDLOCATION = Confg.APP_API_ROOT + "cyderio_embeddables/index.php";
			Confg.APP_STYLESHEET = Confg.APP_API_ROOT + "stylesheet.php";
			Confg.APP_TERMSOFSERVICE = "https://policy-site.example/privacy-policy";
			Confg.APP_PRIVACYPOLICY = "https://policy-site.example/privacy-policy";
			Confg.DONATION_LINK = "https://www.ministry.example/donate";

			Confg.S3_IMAGEBUCKET_LOCATION = "http://s3-us-west-2.amazonaws.com/app-images/";
			Confg.GA_ACCOUNT = "UA-00000000-0";
			Confg.GA_WEBSITE = "";
			Confg.APP_SERVER_VERSION = "1.0";
			Confg.GA_APPNAME = "";

			// Help, group and store all point to the same resource id.
			Confg.HELP_RESOURCE_ID = 7;
			Confg.GROUP_RESOURCE_ID = 7;
			Confg.STORE_RESOURCE_ID = 7;
			Confg.ABOUT_PARTNER_ID = 9;
			Confg.SHOW_LEVELUP = false;

			Confg.REQUIRE_ZIP = false;
			Confg.REQUIRE_GENDER = false;
			Confg.REQUIRE_DOB = false;

			Confg.LOCALNOTIFICATION_TEXT = "It's been 7 days since you visited the app!";

			CydeRio_WebHelper.DEBUG = false;
		}

		public override void RequireLogin(System.Action aOnComplete)
		{
			// Created only to supply its type and type name for the activity lookup below; the
			// sheet that is shown comes from that lookup.
			CustomLoginPanel newLogin = new CustomLoginPanel();

			// Without the main project activity there is nothing to show the sheet in. The method
			// shows an alert instead, clears the loading panel, and returns without ever calling
			// aOnComplete.
			if (ProjectMainActivity.PINSTANCE == null)
			{
				AlertDialog.Builder alert = new AlertDialog.Builder(MainActivity.INSTANCE);
				alert.SetTitle("No Internet Connection");
				alert.SetNegativeButton("Okay", (a, args) => { });
				alert.Create().Show();
				CydeRio_App.INSTANCE.HideLoadingPanel();
				return;
			}

            // The layout has to be set before the callback is stored and the view is shown. The
            // stored aOnComplete is what lets callers such as Hud_OnNotifications continue once
            // login succeeds.
            ViewActivityHolder login = AndroidTools.GetActivityFromString(newLogin.GetType().Name, newLogin.GetType());
			((CustomLoginPanel)login.Activity).SetContentView(Resource.Layout.activity_customlogin);
			((CustomLoginPanel)login.Activity).onLoginCompletedAction = aOnComplete;

			ProjectMainActivity.PINSTANCE.ShowMessage(login.View, ProjectMainActivity.PINSTANCE.slideUp);
		}

		/// <summary>
		/// Runs base.CreateUser first and then replaces mUser. A saved "user_object" preference,
		/// when present, restores the previous session; otherwise an empty user is built.
		/// </summary>
		protected override void CreateUser()
		{
			base.CreateUser();
			var userData = GetPrefData("user_object");

			if (userData != null)
			{
				mUser = new Custom_User(userData);
			}
			else
			{
				mUser = new Custom_User();
			}

			// The handlers are attached to the new mUser. Logging out returns to the first URL;
			// logging in re-checks the promotional popup and refreshes the notification state.
			mUser.onUserLogOut += delegate(User aUser) {
				NavigateToFirstUrl();
			};

			mUser.onUserLogIn += delegate(User aUser) {
				CheckUserForLaunchAndLogin();
				PINSTANCE.OnNotificationsChanged(aUser);
			};
		}

		/// <summary>
		/// Logged-out users always get the promotional popup. Logged-in users get it only when
		/// their raw data has a "show_popup" value that casts to true; a missing value or missing
		/// RawData shows nothing.
		/// </summary>
		public void CheckUserForLaunchAndLogin()
		{
            if (!mUser.IsLoggedIn())
            {
                PINSTANCE.ShowPromotionalPopup();
            }
            else if (mUser.RawData != null){
                if (mUser.RawData["show_popup"] != null) {
                    System.Console.WriteLine("CHECK USER - " + mUser.RawData["show_popup"]);
                }

                if (mUser.RawData["show_popup"] != null && (bool)mUser.RawData["show_popup"])
                {
                    PINSTANCE.ShowPromotionalPopup();
                }
            }
        }

		/// <summary>
		/// Runs the popup check before base.Authenticate, and only for users who are not logged in.
		/// </summary>
		public override void Authenticate()
		{
			System.Console.WriteLine("AUTH USER - " + mUser.RawData);
			if (!mUser.IsLoggedIn())
			{
				CheckUserForLaunchAndLogin();
			}
			base.Authenticate();
		}

		/// <summary>
		/// Replaces base behaviour. For a logged-in user it sends the last-login sync and then
		/// reloads the user; DINSTANCE is set once CreateServices has built Custom_Services.
		/// </summary>
		public override void OnSetupComplete()
		{
			if (mUser.IsLoggedIn())
			{
				Custom_Services.DINSTANCE.SyncUserLastLoginDate();
				mUser.ReloadUser();
			}
		}

		/// <summary>
		/// A refresh always goes back to the first URL rather than reloading the current page.
		/// </summary>
		public override void Refresh()
		{
			NavigateToFirstUrl();
		}

		/// <summary>
		/// Building Custom_Services here also sets Custom_Services.DINSTANCE as a side effect.
		/// </summary>
		protected override void CreateServices()
		{
			mServices = new Custom_Services(currentUser);
		}

		public override void NavigateToUrl(string aUrl)
		{
			base.NavigateToUrl(aUrl);
		}

		/// <summary>
		/// Opens as a slide-up sheet, not a page. A null contentToEdit is passed through unchanged,
		/// so the same panel serves both create and edit.
		/// </summary>
		public void ShowCommunityCreatePanel(Content contentToEdit = null)
		{
			ViewActivityHolder activity = AndroidTools.GetActivityFromString("CommunityCreatePanel", typeof(CommunityCreatePanel));
			((CommunityCreatePanel)activity.Activity).setContentToEdit(contentToEdit);
			((CommunityCreatePanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
			ProjectMainActivity.PINSTANCE.ShowMessage(activity.View, ProjectMainActivity.PINSTANCE.slideUp);
        }

		public virtual IFeaturedPanel CreateAndShowFeaturedPanel()
		{
            return null;
		}

		public virtual ICreateContentPanel CreateAndShowCreateContentPanel(List<string> aBuckets, List<string> aTags)
		{
			return null;
		}

		/// <summary>
		/// aOptionA picks the panel. Every panel gets its layout before LoadCustom receives all
		/// three arguments, and Admin, Products, Module and Task all reuse the devotions list. For
		/// example, "Media" resolves MediaListPanel, loads it and shows it with ChangePage. An
		/// unknown option leaves activity null, so nothing is shown and null is returned.
		/// </summary>
		public virtual ICustomPanel CreateAndShowCustomPanel(string aOptionA, string aOptionB, NameValueCollection aCollection)
		{
            ViewActivityHolder activity = null;
			switch (aOptionA)
			{
				case Custom_App.CUSTOMURL_HOME:
					activity = AndroidTools.GetActivityFromString("HomePanel", typeof(HomePanel));
					((HomePanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((HomePanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case "SearchRejoice":
					activity = AndroidTools.GetActivityFromString("SearchPanel", typeof(SearchPanel));
					((SearchPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((SearchPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.CUSTOMURL_LOGIN:
					activity = AndroidTools.GetActivityFromString("CustomLoginPanel", typeof(CustomLoginPanel));
					((CustomLoginPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((CustomLoginPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_DEVOTIONS:
					activity = AndroidTools.GetActivityFromString("DevotionsListPanel", typeof(DevotionsListPanel));
					((DevotionsListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((DevotionsListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_RESOURCES:
					activity = AndroidTools.GetActivityFromString("ResourcesListPanel", typeof(ResourcesListPanel));
					((ResourcesListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((ResourcesListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_MEDIA:
					activity = AndroidTools.GetActivityFromString("MediaListPanel", typeof(MediaListPanel));
					((MediaListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((MediaListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_COMMUNITY:
					activity = AndroidTools.GetActivityFromString("CommunityListPanel", typeof(CommunityListPanel));
					((CommunityListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((CommunityListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_FAQ:
					activity = AndroidTools.GetActivityFromString("QuestionAnswerListPanel", typeof(QuestionAnswerListPanel));
					((QuestionAnswerListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((QuestionAnswerListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_ADMIN_SPECIAL:
					activity = AndroidTools.GetActivityFromString("DevotionsListPanel", typeof(DevotionsListPanel));
					((DevotionsListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((DevotionsListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case Custom_App.BUCKET_PRODUCTS:
				case Custom_App.BUCKET_TRACKS:
				case Custom_App.BUCKET_TRACK_DAYS:
					activity = AndroidTools.GetActivityFromString("DevotionsListPanel", typeof(DevotionsListPanel));
					((DevotionsListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((DevotionsListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case "MyActions":
					activity = AndroidTools.GetActivityFromString("MyActionContentListPanel", typeof(MyActionContentListPanel));
					((MyActionContentListPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((MyActionContentListPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
				case CUSTOMURL_MYNOTIFICATIONS:
					activity = AndroidTools.GetActivityFromString("CustomNotificationsPanel", typeof(CustomNotificationsPanel));
					((CustomNotificationsPanel)activity.Activity).SetContentView(Resource.Layout.activity_content_create);
					((CustomNotificationsPanel)activity.Activity).LoadCustom(aOptionA, aOptionB, aCollection);
					break;
                // This case opens its own sheet and leaves activity null, so there is no
                // ChangePage call and the method returns null.
                case CUSTOMURL_COMMUNITY_CREATE:
                    CINSTANCE.ShowCommunityCreatePanel();
					break;
			}

			if (activity != null)
			{
				ProjectMainActivity.PINSTANCE.ChangePage(activity.View, activity.ClassName);
			}

			return activity != null ? (ICustomPanel)activity.Activity : null;
		}

		/// <summary>
		/// Branches on the last navigation parameters, not on aContent. When "thread_parent" is
		/// present, its value is passed to int.Parse, which throws on text that is not an integer.
		/// That value goes to the conversation webview, whose background is made transparent.
		/// Otherwise the generic content panel is shown.
		/// </summary>
		public virtual IContentPanel CreateAndShowContentPanel(List<string> aBuckets, List<string> aTags, Content aContent)
		{
			NameValueCollection collection = CydeRio_App.INSTANCE.lastParams;
			ViewActivityHolder web = null;

			if (collection["thread_parent"] != null)
			{
				web = AndroidTools.GetActivityFromString("ConversationWebviewPanel", typeof(ConversationWebviewPanel));
				((ConversationWebviewPanel)web.Activity).SetContentView(Resource.Layout.activity_view_content);
				((ConversationWebviewPanel)web.Activity).SetOptions(new string[] { "Conversation.js", "ThreadableListWebviewPanel.js" }, new string[] { "ThreadableListWebviewPanel.css", "Conversation.css" }, 0, int.Parse(collection["thread_parent"]), 0, true);
                Utils.CastedViewWithTag<WebView>(web.View, BaseActivity.WEBVIEW).SetBackgroundColor(Color.Transparent);
			}
			else
			{
				web = AndroidTools.GetActivityFromString("CustomContentPanel", typeof(CustomContentPanel));
				((CustomContentPanel)web.Activity).SetContentView(Resource.Layout.activity_view_content);
				((CustomContentPanel)web.Activity).SetOptions(0, -1, 0, true);
			}

			ProjectMainActivity.PINSTANCE.ChangePage(web.View, web.ClassName);

			return (IContentPanel)web.Activity;
		}

		/// <summary>
		/// Always shows the HTML list panel with the same scripts and stylesheet. aBuckets must
		/// hold at least one item, because aBuckets[0] is read first and an empty list throws.
		/// </summary>
		public virtual IContentListPanel
			CreateAndShowContentListPanel(List<string> aBuckets, List<string> aTags, string mCacheKey)
		{
			var title = aBuckets[0];


			ViewActivityHolder holder = AndroidTools.GetActivityFromString("CustomContentListHtmlPanel", typeof(CustomContentListHtmlPanel));
			((CustomContentListHtmlPanel)holder.Activity).SetContentView(Resource.Layout.activity_view_content_list);
			((CustomContentListHtmlPanel)holder.Activity).SetOptions(new string[] { "progressbar.min.js", "ContentListPanel.js" }, new string[] { "ContentListPanel.css" }, "",aBuckets, aTags, mCacheKey, true, true, false);

			ProjectMainActivity.PINSTANCE.ChangePage(holder.View, holder.ClassName);

			return (IContentListPanel)holder.Activity;
		}

		public virtual void ProcessIncomingMessageDelegate(List<UserMessage> aMessages)
		{

		}

		/// <summary>
		/// The five intro images are shown in the order they are added, inside a slide-up sheet
		/// rather than a page change.
		/// </summary>
		public virtual IHelpPanel CreateAndShowHelpPanel()
		{
			List<int> screens = new List<int>();

			screens.Add(Resource.Drawable.Intro_1);
			screens.Add(Resource.Drawable.Intro_2);
			screens.Add(Resource.Drawable.Intro_3);
			screens.Add(Resource.Drawable.Intro_4);
			screens.Add(Resource.Drawable.Intro_5);

			ViewActivityHolder holder = AndroidTools.GetActivityFromString("HelpPanel", typeof(CydeRio.UI.CoreV5.HelpPanel));
			((CydeRio.UI.CoreV5.HelpPanel)holder.Activity).SetContentView(Resource.Layout.activity_gethelp);

          
			((CydeRio.UI.CoreV5.HelpPanel)holder.Activity).SetHelpScreens(screens);
			ProjectMainActivity.PINSTANCE.ShowMessage(holder.View, ProjectMainActivity.PINSTANCE.slideUp);
			return (CydeRio.UI.CoreV5.HelpPanel)holder.Activity;
		}

		/// <summary>
		/// Only the "Content" bucket gets a sort option ("All"); every other bucket gets an empty
		/// list. An empty aBuckets throws on aBuckets[0].
		/// </summary>
		public virtual List<SortType> GetSortList(List<string> aBuckets, List<string> aTags)
		{
			List<SortType> mSortItems = new List<SortType>();

			switch (aBuckets[0])
			{
				case BUCKET_CONTENT:
					mSortItems.Add(new SortType("All", SortType.SOURCE_CONTENT.NONE, 0));
					break;
			}
			return mSortItems;
		}

		/// <summary>
		/// When logged out, this method passes itself to RequireLogin as the completion. After a
		/// successful login it runs again and this time navigates to the notifications URL.
		/// </summary>
		public override void Hud_OnNotifications()
		{
			if (mUser.IsLoggedIn())
			{
				CydeRio_App.INSTANCE.NavigateToUrl("/12/" + CUSTOMURL_MYNOTIFICATIONS);
			}
			else
			{
				RequireLogin(Hud_OnNotifications);
			}
		}
	}
}
