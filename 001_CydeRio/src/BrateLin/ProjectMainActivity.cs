/*
 * Main Android activity for the app: it maps incoming https links to internal route strings,
 * builds the panels the base activity asks for, and runs a bottom bar that holds either an audio
 * player or a promotional popup. OnCreate stores the instance in PINSTANCE, lets the base class
 * run, then attaches the bottom navigation. SetApp loads the typefaces that OnAppCreated and the
 * panel builders apply later. A resolved link route opens at once when the app and its hud exist;
 * otherwise it waits in Confg.APP_CUSTOMURL, and slug links resolve asynchronously through
 * CydeRio_Services. Audio calls keep the on-screen AudioPlayerCell and the player service reached
 * through binder in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Com.Solnetra;
using CydeRio.Core;
using CydeRio.UI.CoreV5;
using Newtonsoft.Json;

namespace BrateLin {
    // A single-task, portrait activity that handles screen size, orientation and keyboard changes
    // itself instead of being recreated. It accepts auto-verified https view intents for ten path
    // prefixes, and CheckWasLaunchedFromUrl turns each of those into an in-app route.
    [Activity(Label = "Rejoice", 
        Theme = "@style/AppTheme",
        LaunchMode = LaunchMode.SingleTask,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        HardwareAccelerated = true,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify =true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/devotions")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/devotion")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/resources")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/resource")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/media")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/contact")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/submit/testimony")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/submit/devotion")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/sharewall")]
    [IntentFilter(new[] { Intent.ActionView },
        AutoVerify = true,
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https",
        DataHost = "www.ministry.example",
        DataPathPrefix = "/freecd")]
    public class ProjectMainActivity : MainActivity {

        public const string CUSTOMURL_BADGES = "Badges";

        // SetApp fills these. Each _B field loads the same asset as its plain counterpart, and
        // both semibold fields load the regular font file, so they look the same as the regular
        // ones.
        public static Typeface FONT_BOLD;
        public static Typeface FONT_REGULAR;
        public static Typeface FONT_SEMIBOLD;
        public static Typeface FONT_BOLD_B;
        public static Typeface FONT_SEMIBOLD_B;
        public static Typeface FONT_REGULAR_B;

        // AttachBottomNav fills both fields on the UI thread, so bottomNavigationCell stays null
        // until that posted action runs; this is why most panel methods check it before use.
        public LinearLayout bottomNavContainer;
        public BottomNavigation bottomNavigationCell;

        public AlarmReceiver alarmReceiver;

        // PlayContent calls GetPlayerService on this without a check, so it must be set before any
        // playback starts. StopPlaying, ResumePlaying and PausePlaying skip the service when it is
        // null.
        public AudioPlayerBinder binder;
        public AudioPlayerServiceConnection audioPlayerServiceConnection;
        // PlayContent sets this and StopPlaying clears it; pausing leaves it set.
        public Content currentlyPlayingContent;

        // The audio player bar and the promotional popup share this container. Each one calls
        // RemoveAllViews before adding its own view, so the one shown last replaces the other.
        public LinearLayout audioPlayerContainer;
        public AudioPlayerCell audioPlayerCell;

        // OnDestroy unbinds only while this is true and then clears it, so a second call does not
        // unbind again.
        public bool isBound;

        // Promotional popup
        public PopupViewCell popupCell;

        // Holds the most recently created instance. CreateAndShowViewUserPanel reads slideUp
        // through it.
        public static ProjectMainActivity PINSTANCE;

        protected override void OnCreate(Bundle bundle) {
            // Assigned before base.OnCreate, so any code reached from the base setup already finds
            // this instance.
            PINSTANCE = this;
            
            base.OnCreate(bundle);
            
            // Runs after base.OnCreate because it posts a lookup of bottomNavRoot, which only
            // exists once the layout has been set.
            AttachBottomNav();
        }

        protected override void OnDestroy()
        {
            // Unbinding a connection that is not bound makes Android throw, so the flag guards the
            // call.
            if (isBound)
            {
                this.UnbindService(audioPlayerServiceConnection);
                isBound = false;
            }
            base.OnDestroy();
        }

        protected override void SetConfig()
        {
            Custom_App.SetConfig();
        }

        protected override CydeRio_App CreateApp() {
            return new Custom_App();
        }

        // Turns a launch URL into an in-app route with substring tests, where the first branch
        // that matches wins. It then navigates right away or saves the route in
        // Confg.APP_CUSTOMURL. Non-numeric ids in single-item links go through an asynchronous
        // slug lookup, and that callback navigates on its own.
        protected override void CheckWasLaunchedFromUrl(Intent incoming) {
            if (incoming == null) {
                return;
            }
            // The whole URL string is matched, so query text and host also take part in the
            // Contains tests.
            string strData = incoming.Data?.ToString();

            if (strData == null) {
                return;
            }
            
            // A link that matches none of the branches below opens the home route.
            string aFinalUrl = "/12/Home";
            if (strData.Contains("/devotions")) {
                // The "_for_kids" path is tested before "/devotions/nora_cares" because the
                // shorter one is a substring of it and would otherwise catch it.
                if (strData.Contains("/devotions/nora_cares_for_kids")) {
                    aFinalUrl = "/12/Devotions/nora_cares_for_kids";
                } else if (strData.Contains("/devotions/nora_cares")) {
                    aFinalUrl = "/12/Devotions/nora_cares";
                } else if (strData.Contains("/devotions/standing_firm_mens_devotional")) {
                    aFinalUrl = "/12/Devotions/standing_firm_mens_devotional";
                } else if (strData.Contains("/devotions/hiding_gods_word")) {
                    aFinalUrl = "/12/Devotions/hiding_gods_word";
                } else if (strData.Contains("/devotions/espanol")) {
                    aFinalUrl = "/12/Devotions/espanol";
                } else {
                    // The bare "/devotions" path, and any subpath not listed above, opens the
                    // devotions list.
                    aFinalUrl = "/12/Devotions";
                }
            } else if (strData.Contains("/devotion/")) {
                // The offset 10 is the length of "/devotion/", so everything after the last
                // occurrence becomes the id. For ".../devotion/42" postid is "42" and the route is
                // "/2/42".
                string postid = strData.Substring(strData.LastIndexOf("/devotion/") + 10);                
                Console.WriteLine("Devotion Single URL: " + postid);

                int id;
                // Any trailing text such as a slash or a query makes TryParse fail, and that id is
                // then looked up as a slug.
                bool isNumeric = int.TryParse(postid, out id);
                if (isNumeric) {
                        aFinalUrl = "/2/" + id;
                } else {
                    // Slug lookup is asynchronous, so the synchronous code at the end runs first
                    // with the placeholder "WAITING", which the router ignores (a home page loading
                    // meanwhile would land over the post). The callback navigates if the app is ready,
                    // else stores the route for the app to open after startup.
                    aFinalUrl = "WAITING";
                    // The callback assigns the captured local, but the synchronous tail of the
                    // method has already used "WAITING" by then. So this callback has to navigate
                    // or store the route itself.
                    CydeRio_Services.INSTANCE.GetContentBySlug(postid, "Content", (Content aContent) => {
                        if (aContent != null) {
                            aFinalUrl = "/2/" + aContent.Id;
                        } else {
                            aFinalUrl = "/12/Devotions";
                        }

                        if (CydeRio_App.INSTANCE != null && CydeRio_App.INSTANCE.hud != null) {
                            CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                        } else {
                            // Saved here so that it is opened after startup, the same way the
                            // synchronous tail saves routes.
                            Confg.APP_CUSTOMURL = aFinalUrl;
                        }
                    }, (string aError) => {
                        // A slug that does not exist answers with an error: the devotions list opens.
                        aFinalUrl = "/12/Devotions";
                        CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                    });
                }
            } else if (strData.Contains("/resources")) {
                if (strData.Contains("/resources/testimonies")) {
                    aFinalUrl = "/12/Resources/testimonies";
                } else if (strData.Contains("/resources/general_resources")) {
                    aFinalUrl = "/12/Resources/general_resources";
                } else if (strData.Contains("/resources/prayer_resources")) {
                    aFinalUrl = "/12/Resources/prayer_resources";
                } else if (strData.Contains("/resources/questions_and_answers")) {
                    // The questions-and-answers path opens the FAQ route, not a Resources
                    // subroute.
                    aFinalUrl = "/12/FAQ";
                } else {
                    aFinalUrl = "/12/Resources";
                }
            } else if (strData.Contains("/resource/")) {
                // The offset 10 is the length of "/resource/"; the id is parsed and resolved as in
                // the devotion branch.
                string resId = strData.Substring(strData.LastIndexOf("/resource/") + 10);
                Console.WriteLine("Resource Single URL: " + resId);

                int id;
                bool isNumeric = int.TryParse(resId, out id);
                if (isNumeric) {
                    aFinalUrl = "/2/" + id;
                } else {
                    aFinalUrl = "WAITING";
                    Console.WriteLine("FETCHING BY SLUG ");
                    // Falls back to the resources list both when the lookup returns null and when
                    // it reports an error.
                    CydeRio_Services.INSTANCE.GetContentBySlug(resId, "Content", (Content aContent) => {
                        if (aContent != null) {
                            aFinalUrl = "/2/" + aContent.Id;
                        } else {
                            aFinalUrl = "/12/Resources";
                        }

                        if (CydeRio_App.INSTANCE != null && CydeRio_App.INSTANCE.hud != null) {
                            Console.WriteLine("we all set up, navigating");
                            CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                        } else {
                            Console.WriteLine("We are trying to delay ");
                            // Retries once after 3.2 seconds, as the media session branch does.
                            // If the app is still not ready then, nothing navigates.
                            Task.Delay(3200).ContinueWith((Task t) => {
                                if (CydeRio_App.INSTANCE != null && CydeRio_App.INSTANCE.hud != null) {
                                    CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                                }
                            });
                        }
                    }, (string aError) => {
                        aFinalUrl = "/12/Resources";
                        // Unlike the ready check in the success path, this dereferences
                        // CydeRio_App.INSTANCE directly. It therefore requires the app to exist
                        // when the error arrives.
                        CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                    });
                }
            } else if (strData.Contains("/media")) {
                if (strData.Contains("/media/audio")) {
                    aFinalUrl = "/12/Media/audio";
                    // The offset 12 is the length of "/media/audio". For
                    // ".../media/audio/sermons" the route becomes
                    // "/12/Media/audio?pre_sort_tag=sermons"; a link ending in "/media/audio", with
                    // or without a trailing slash, gets an empty tag.
                    string sort_tag = strData.Substring(strData.LastIndexOf("/media/audio") + 12).TrimStart('/');
                    aFinalUrl = aFinalUrl + "?pre_sort_tag=" + sort_tag;
                } else if (strData.Contains("/media/session/")) {
                    // The offset 15 is the length of "/media/session/". For ".../media/session/7"
                    // the route is "/2/7".
                    string mediaid = strData.Substring(strData.LastIndexOf("/media/session/") + 15);
                    Console.WriteLine("Media Single URL: " + mediaid);

                    int id = 0;
                    bool isNumeric = int.TryParse(mediaid, out id);
                    if (isNumeric) {
                        aFinalUrl = "/2/" + id;
                    } else {
                        aFinalUrl = "WAITING";
                        // A null result or an error falls back to the media list. When the app is
                        // not ready yet, the route is retried once after a delay, as in the
                        // resource branch.
                        CydeRio_Services.INSTANCE.GetContentBySlug(mediaid, "Content", (Content aContent) => {
                            if (aContent != null)
                            {
                                aFinalUrl = "/2/" + aContent.Id.ToString();
                            }
                            else
                            {
                                aFinalUrl = "/12/Media";
                            }

                            if (CydeRio_App.INSTANCE != null && CydeRio_App.INSTANCE.hud != null) {
                                CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                            } else {
                                Task.Delay(3200).ContinueWith((Task t) => {
                                    if (CydeRio_App.INSTANCE != null && CydeRio_App.INSTANCE.hud != null) {
                                        CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                                    }
                                });
                            }
                        }, (string aError) => {
                            aFinalUrl = "/12/Media";
                            CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
                        });
                    }
                } else if (strData.Contains("/media/video")) {
                    aFinalUrl = "/12/Media/video";
                    // The offset 12 is the length of "/media/video"; the tag is read as in the
                    // audio branch.
                    string sort_tag = strData.Substring(strData.LastIndexOf("/media/video") + 12).TrimStart('/');
                    aFinalUrl = aFinalUrl + "?pre_sort_tag=" + sort_tag;
                } else {
                    // Any other "/media" path, including "/media/session" without a trailing
                    // slash, opens the media list.
                    aFinalUrl = "/12/Media";
                }
            } else if (strData.Contains("/contact")) {
                // These single-page links route to content ids held as constants in Lang.
                aFinalUrl = "/2/" + Lang.CONTACT_US_FORM;
            } else if (strData.Contains("/submit/testimony")) {
                aFinalUrl = "/2/" + Lang.SUBMIT_TESTIMONY_CONTENT;
            } else if (strData.Contains("/submit/devotion")) {
                aFinalUrl = "/2/" + Lang.SUBMIT_GUEST_DEVOTION_CONTENT;
            } else if (strData.Contains("/sharewall")) {
                // The suffix after "/sharewall/" is only logged: every sharewall link opens the
                // Community route.
                Console.WriteLine("Sharewall URL Length:" + strData.Length + " LastIndex:" + strData.LastIndexOf("/sharewall/") + " Suffix:" + strData.Substring(strData.LastIndexOf("/sharewall/") + 1));
                aFinalUrl = "/12/Community";
            } else if (strData.Contains("/freecd")) {
                aFinalUrl = "/2/" + Lang.POPUP_CONTENT;
            }

            Console.WriteLine("setting aFinalUrl" + aFinalUrl);

            // A non-null hud is taken as the sign that the app can navigate. When it is missing,
            // the route is kept in Confg.APP_CUSTOMURL for later use, even when the route is
            // "WAITING".
            if (CydeRio_App.INSTANCE != null && CydeRio_App.INSTANCE.hud != null && aFinalUrl != null)
            {
                Console.WriteLine("navigating now");
                CydeRio_App.INSTANCE.NavigateToUrl(aFinalUrl);
            }
            else
            {
                // We save the link and attempt to use it later, after the app is loaded
                Console.WriteLine("navigating later");
                Confg.APP_CUSTOMURL = aFinalUrl;
            }
        }

        // Runs once the base app exists. It positions the audio container, starts and binds the
        // player service, and applies the toolbar font.
        public override void OnAppCreated() {
            base.OnAppCreated();
            SetupAudioContainer();

            FindViewById<TextView> (Resource.Id.tvToolbar).Typeface = FONT_REGULAR_B;

            MainActivityScrollView.SCROLLBLOCK = true;
        }

        protected override void SetApp() {
            // The static typefaces are loaded before base.SetApp runs, so they are already set
            // when OnAppCreated and the panel builders read them.
            FONT_BOLD = Typeface.CreateFromAsset(BaseContext.Assets, "Fonts/Roboto-Bold.ttf");
            FONT_REGULAR = Typeface.CreateFromAsset(BaseContext.Assets, "Fonts/Roboto-Regular.ttf");
            FONT_SEMIBOLD = Typeface.CreateFromAsset(BaseContext.Assets, "Fonts/Roboto-Regular.ttf");

            FONT_BOLD_B = Typeface.CreateFromAsset(BaseContext.Assets, "Fonts/Roboto-Bold.ttf");
            FONT_REGULAR_B = Typeface.CreateFromAsset(BaseContext.Assets, "Fonts/Roboto-Regular.ttf");
            FONT_SEMIBOLD_B = Typeface.CreateFromAsset(BaseContext.Assets, "Fonts/Roboto-Regular.ttf");
            base.SetApp();
        }

        public override void SetSection(string aString) {
            // Posted to the UI thread, so callers on background threads can change the toolbar
            // title.
            RunOnUiThread(() => {
                FindViewById<TextView>(Resource.Id.tvToolbar).Text = aString;
            });
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // WebView.ResumeTimers resumes JavaScript and layout timers for every WebView in the
            // process. A temporary WebView is enough to make that call after another activity
            // returns a result.
            WebView webView = new WebView(this);
            webView.ResumeTimers();

            base.OnActivityResult(requestCode, resultCode, data);
        }

        void AttachBottomNav() {
            RunOnUiThread(()=> {
                
                // The bar is inflated without a parent and then added to bottomNavRoot, where
                // BottomNavigation takes over its view.
                View bottomNavView = this.LayoutInflater.Inflate(Resource.Layout.layout_bottomnav, null);
                bottomNavContainer = FindViewById<LinearLayout>(Resource.Id.bottomNavRoot);
                
                
                bottomNavContainer.AddView(bottomNavView);
                bottomNavigationCell = new BottomNavigation(bottomNavView, this);                
            });
        }

        // Panel factories follow one pattern: GetViewFromIntent hosts the panel activity under an
        // id, and GetActivity with the same id returns that activity, so the two strings must
        // match for the cast to work.
        protected override ILoadingPanel CreateAndShowLoadingPanel() {
            string ID_LOADING_PANEL = "LoadingPanel";

            View ui = GetViewFromIntent(ID_LOADING_PANEL, typeof(LoadingPanel));

            LoadingPanel cLoadingPanel = (LoadingPanel)LocalActivityManager.GetActivity(ID_LOADING_PANEL);
            cLoadingPanel.SetContentView(Resource.Layout.coreV5_panel_loading);
            cLoadingPanel.SetFont(FONT_REGULAR_B);

            // Showing the panel is posted to the UI thread, so the panel is returned before it is
            // visible.
            RunOnUiThread(() => {
                ShowMessage(ui);
            });

            return cLoadingPanel;
        }

        protected override IViewMyNotificationsPanel CreateAndShowNotificationsPanel() {
            string ID_NOTIFICATIONS_LIST_PANEL = "NotificationsListPanel";

            View ui = GetViewFromIntent(ID_NOTIFICATIONS_LIST_PANEL, typeof(NotificationsListPanel));

            NotificationsListPanel cNotificationsListPanel = (NotificationsListPanel)LocalActivityManager.GetActivity(ID_NOTIFICATIONS_LIST_PANEL);
            cNotificationsListPanel.SetContentView(Resource.Layout.coreV5_panel_notifications_list);
            cNotificationsListPanel.SetOptions(new NotificationCell());

            // Unlike the loading panel, this one is shown with ChangePage directly, and its
            // message font is set after the page change.
            ChangePage(ui, ID_NOTIFICATIONS_LIST_PANEL);

            ui.FindViewById<TextView>(Resource.Id.tv_message).Typeface = FONT_REGULAR_B;
            return cNotificationsListPanel;
        }

        public override IFeaturedPanel CreateAndShowFeaturedPanel() {
            // Marks the Home tab before Custom_App builds the featured panel.
            if (bottomNavigationCell != null) {
                bottomNavigationCell.SetPage(new List<string>() { "Home" });
            }

            return Custom_App.CINSTANCE.CreateAndShowFeaturedPanel();
        }

        public override ICustomPanel CreateAndShowCustomPanel(string aOptionA, string aOptionB, NameValueCollection lastParams) {
            if (bottomNavigationCell != null) {
                // The first custom option is passed as the tab to select.
                bottomNavigationCell.SetPage(new List<string>() { aOptionA });
            }

            return Custom_App.CINSTANCE.CreateAndShowCustomPanel(aOptionA, aOptionB, lastParams);
        }

        public override IContentPanel CreateAndShowContentPanel(List<string> aBuckets, List<string> aTags, Content aContent) {
            // When the last parameters include "thread_parent", the tab selection gets null
            // instead of the buckets. This branch calls bottomNavigationCell without a null check,
            // so it requires the bottom navigation to be attached already.
            if (CydeRio_App.INSTANCE.lastParams["thread_parent"] != null) {
                bottomNavigationCell.SetPage(null);
            } else if (bottomNavigationCell != null) {
                bottomNavigationCell.SetPage(aBuckets);
            }

            return Custom_App.CINSTANCE.CreateAndShowContentPanel(aBuckets, aTags, aContent);
        }

        protected override IStoreListPanel CreateAndShowStoreListPanel() {
            return null;
        }

        protected override IStorePurchasePanel CreateAndShowStorePurchasePanel() {
            return null;
        }

        public override IContentListPanel CreateAndShowContentListPanel(List<string> aBuckets, List<string> aTags, string mCacheKey) {
            // Calls the cell without a null check, so it requires AttachBottomNav's UI-thread
            // action to have run before any content list opens.
            bottomNavigationCell.SetPage(aBuckets);
            return Custom_App.CINSTANCE.CreateAndShowContentListPanel(aBuckets, aTags, mCacheKey);
        }

        public override ICreateContentPanel CreateAndShowContentCreatePanel(List<string> aBuckets, List<string> aTags) {
            return null;
        }

        protected override IViewUserPanel CreateAndShowViewUserPanel() {
            string ID_VIEW_USER_PANEL = "CustomViewUserPanel";

            View ui = GetViewFromIntent(ID_VIEW_USER_PANEL, typeof(CustomViewUserPanel));

            CustomViewUserPanel cPanel = (CustomViewUserPanel)LocalActivityManager.GetActivity(ID_VIEW_USER_PANEL);
            cPanel.SetContentView(Resource.Layout.panel_user_view);

            RunOnUiThread(() => {
                // Shown with the slideUp value read from PINSTANCE, unlike the other panels, which
                // use the default ShowMessage.
                ShowMessage(ui, PINSTANCE.slideUp);
            });
            return cPanel;
        }

        public override List<SortType> GetSortListDelegate(List<string> aBuckets, List<string> aTags) {
            return Custom_App.CINSTANCE.GetSortList(aBuckets, aTags);
        }

        // A value containing "://" is treated as a full URL and returned unchanged. Anything else
        // is escaped and appended to the image bucket location; for "my photo.jpg" that is the
        // bucket location followed by "my%20photo.jpg".
        public static string GetImageUrl(string aString) {
            if (aString.Contains("://")) {
                return aString;
            }

            return Confg.S3_IMAGEBUCKET_LOCATION + System.Uri.EscapeUriString(aString);
        }

        public override void ProcessMessageDelegate(List<UserMessage> aMessages) {
            Custom_App.CINSTANCE.ProcessIncomingMessageDelegate(aMessages);
        }

        protected override IHelpPanel CreateAndShowHelpPanel() {
            return Custom_App.CINSTANCE.CreateAndShowHelpPanel();
        }

        protected override IUpdateUserPanel CreateAndShowAccountPanel() {
            string ID_ACCOUNT_PANEL = "CustomMyAccountPanel";

            View ui = GetViewFromIntent(ID_ACCOUNT_PANEL, typeof(CustomMyAccountPanel));

            // Here the page change comes before GetActivity and SetContentView, the reverse of the
            // order in the loading and login panels.
            ChangePage(ui, ID_ACCOUNT_PANEL);

            CustomMyAccountPanel cCustomMyAccountPanel = (CustomMyAccountPanel)LocalActivityManager.GetActivity(ID_ACCOUNT_PANEL);
            cCustomMyAccountPanel.SetContentView(Resource.Layout.panel_account);
            return cCustomMyAccountPanel;
        }

        protected override ILoginPanel CreateAndShowLoginPanel() {
            string ID_LOGIN_PANEL = "LoginPanel";

            View ui = GetViewFromIntent(ID_LOGIN_PANEL, typeof(LoginPanel));

            LoginPanel cLoginPanel = (LoginPanel)LocalActivityManager.GetActivity(ID_LOGIN_PANEL);
            cLoginPanel.SetContentView(Resource.Layout.coreV5_panel_login);

            RunOnUiThread(() => {
                ShowMessage(ui);
            });

            // Each text field and link in the login view gets the regular _B typeface after the
            // show has been posted.
            ui.FindViewById<EditText>(Resource.Id.et_username).Typeface = FONT_REGULAR_B;

            ui.FindViewById<EditText>(Resource.Id.et_password).Typeface = FONT_REGULAR_B;

            ui.FindViewById<TextView>(Resource.Id.tv_login).Typeface = FONT_REGULAR_B;


            ui.FindViewById<TextView>(Resource.Id.tv_register).Typeface = FONT_REGULAR_B;

            ui.FindViewById<TextView>(Resource.Id.tv_forgot_password).Typeface = FONT_REGULAR_B;

            // Gone removes the social login row from layout entirely, not just from view.
            ui.FindViewById<LinearLayout>(Resource.Id.ll_login_social).Visibility = ViewStates.Gone;
            return cLoginPanel;
        }

        protected override IForgotPasswordPanel CreateAndShowForgotPasswordPanel() {
            string ID_FORGOT_PASSWORD_PANEL = "ForgotPasswordPanel";

            View ui = GetViewFromIntent(ID_FORGOT_PASSWORD_PANEL, typeof(ForgotPasswordPanel));

            ForgotPasswordPanel cForgotPasswordPanel = (ForgotPasswordPanel)LocalActivityManager.GetActivity(ID_FORGOT_PASSWORD_PANEL);
            cForgotPasswordPanel.SetContentView(Resource.Layout.coreV5_panel_forgot_password);

            RunOnUiThread(() => {
                ShowMessage(ui);
            });

            ui.FindViewById<EditText>(Resource.Id.et_email).Typeface = FONT_REGULAR_B;

            ui.FindViewById<TextView>(Resource.Id.tv_recover).Typeface = FONT_REGULAR_B;

            ui.FindViewById<TextView>(Resource.Id.tv_message).Typeface = FONT_REGULAR_B;
            return cForgotPasswordPanel;
        }

        // Hides the audio container by moving it down by DpToPixels of its height on the UI
        // thread. It then starts and binds the player service the first time it is called.
        void SetupAudioContainer(){

            RunOnUiThread(() => {
                if(audioPlayerContainer == null) {
                    audioPlayerContainer = FindViewById<LinearLayout>(Resource.Id.audioPlayerRoot);
                }
                audioPlayerContainer.TranslationY = AndroidTools.DpToPixels(audioPlayerContainer.Height);

            });

            // A null connection means no binding has happened yet, so repeated calls bind only
            // once.
            if (audioPlayerServiceConnection == null) {
                Intent audioPlayerServiceIntent = new Intent("com.cyderio.rejoice.action.START");
                // now target the packageName w/ the service name
                audioPlayerServiceIntent.SetPackage("com.cyderio.rejoice");
                audioPlayerServiceConnection = new AudioPlayerServiceConnection(this);
                // AutoCreate creates the service for the binding, and StartService also starts it,
                // so it keeps running after unbinding until it is stopped.
                BindService(audioPlayerServiceIntent, audioPlayerServiceConnection, Bind.AutoCreate);
                StartService(audioPlayerServiceIntent);
            }
        }

        // Puts the popup view in the shared bar container, replacing any audio player view there,
        // and slides it into view at -55dp.
        public void ShowPromotionalPopup() {
            RunOnUiThread(()=> {
                View cView = this.LayoutInflater.Inflate(Resource.Layout.layout_popup, null);
                audioPlayerContainer.RemoveAllViews();
                audioPlayerContainer.AddView(cView);

                popupCell = new PopupViewCell(cView, this);
                // Closing the popup calls HidePromotionalPopup, which removes this handler again
                // so repeated shows do not stack subscriptions.
                popupCell.onPopupClosed += HidePromotionalPopup;

                audioPlayerContainer.TranslationY = AndroidTools.DpToPixels(-55);
            });
        }

        // Expects popupCell to have been set by ShowPromotionalPopup. It detaches the close
        // handler, moves the container down by DpToPixels of its height and empties it.
        public void HidePromotionalPopup() {
            RunOnUiThread(() => {
                popupCell.onPopupClosed -= HidePromotionalPopup;

                if (audioPlayerContainer == null) {
                    audioPlayerContainer = FindViewById<LinearLayout>(Resource.Id.audioPlayerRoot);
                }

                audioPlayerContainer.TranslationY = AndroidTools.DpToPixels(audioPlayerContainer.Height);
                audioPlayerContainer.RemoveAllViews();
            });
        }

        public void StopPlaying() {

            float from = 0;
            // Slides the bar from 0 to +55dp over 500 ms, moving it down from its resting place.
            float to = AndroidTools.DpToPixels(55);

            var downAnimator = ObjectAnimator.OfFloat(audioPlayerContainer, "translationY", from, to);
            downAnimator.SetDuration(500);
            downAnimator.Start();

            // Requires audioPlayerCell, which is set only by PlayContent, so StopPlaying,
            // ResumePlaying and PausePlaying need a prior PlayContent call.
            audioPlayerCell.StopContent();
            currentlyPlayingContent = null;
            
            // The service is stopped only when it is bound; the UI cell is stopped in either case.
            if (binder != null) {
                binder.GetPlayerService().Stop();
            }
            
        }

        public void ResumePlaying() {
            // The cell is updated first, then the bound service, if there is one, is told to play.
            audioPlayerCell.Resume();

            if (binder != null) {
                binder.GetPlayerService().Play();
            }

        }

        public void PausePlaying() {
            // Pauses the cell and, when bound, the service; currentlyPlayingContent is kept so
            // playback can resume.
            audioPlayerCell.PauseContent();

            if (binder != null) {
                binder.GetPlayerService().Pause();
            }

        }

        // Builds a new player bar in the shared container, stops any current playback, slides the
        // bar up and then starts aContent in both the cell and the service.
        public void PlayContent(Content aContent){
            
            if (audioPlayerContainer == null) {
                // The lookup is posted to the UI thread, while the lines below use
                // audioPlayerContainer directly after this block.
                RunOnUiThread(() => {
                    audioPlayerContainer = FindViewById<LinearLayout>(Resource.Id.audioPlayerRoot);
                    audioPlayerContainer.TranslationY = AndroidTools.DpToPixels(audioPlayerContainer.Height);
                });
            }

            View cView = this.LayoutInflater.Inflate(Resource.Layout.layout_audioplayer, null);
            // Clearing the container also removes a promotional popup if one is showing.
            audioPlayerContainer.RemoveAllViews();
            audioPlayerContainer.AddView(cView);

            // The bar being replaced stops its poll; otherwise every replaced bar keeps a timer running.
            audioPlayerCell?.StopContent();
            audioPlayerCell = new AudioPlayerCell(cView, binder, this);

            // Requires binder, so the service connection must be established before the first
            // call.
            var audioPlayerService = binder.GetPlayerService();

            // A player that is already playing is stopped first, so two sources never play at
            // once.
            if (audioPlayerService.player != null) {
                if (audioPlayerService.player.IsPlaying) {
                    audioPlayerService.Stop();
                    audioPlayerCell.StopContent();
                }
            }

            // Animates from wherever the container currently sits up to -55dp, so it works whether
            // the bar was hidden or already shown.
            float from = audioPlayerContainer.TranslationY;
            float to = AndroidTools.DpToPixels(-55);

            var animator = ObjectAnimator.OfFloat(audioPlayerContainer, "translationY", from, to);
            animator.SetDuration(500);
            animator.Start();


            // The cell is started before the service, and currentlyPlayingContent is recorded in
            // between.
            audioPlayerCell.PlayContent(aContent);
            currentlyPlayingContent = aContent;

            audioPlayerService.PlayContent(aContent);
            

        }


        // Refreshes the toolbar avatar and notification marker for aUser on the UI thread.
        public override void OnNotificationsChanged(User aUser) {
            
            RunOnUiThread(() => {
                ImageView notifImageView = FindViewById<ImageView>(Resource.Id.tvNotificationsCount);
                ImageView accoutImageView = FindViewById<ImageView>(Resource.Id.customviewuser_image);

                if(aUser.IsLoggedIn()){
                    
                    if (aUser.Icon != null && aUser.Icon.Length > 0) {
                        // Loads the user icon through GetImageUrl, then resizes it to 60 by 60,
                        // centre-crops it and rounds its corners with radius 30.
                        Square.Picasso.Picasso.With(MainActivity.INSTANCE.BaseContext)
                            .Load(GetImageUrl(aUser.Icon))
                            .Transform(new RoundedCornersTransformation(30))
                            .Resize(60, 60)
                            .CenterCrop()
                            .Into(accoutImageView);
                        accoutImageView.Visibility = ViewStates.Visible;
                    } else {
                        accoutImageView.SetImageDrawable(null);

                    }
                    
                    // Only zero versus non-zero matters here: the marker shows no count. Invisible
                    // keeps its space in the layout.
                    if (aUser.Notifications == 0) {
                        notifImageView.Visibility = ViewStates.Invisible;
                    } else {
                        notifImageView.Visibility = ViewStates.Visible;
                    }
                } else {
                    // A logged-out user gets no marker and no avatar image.
                    notifImageView.Visibility = ViewStates.Invisible;
                    accoutImageView.SetImageDrawable(null);

                }
            });
        }

        
    }
}
