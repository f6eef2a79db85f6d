/*
 * Login and sign-up popup that shows an HTML page in a SwipeableWebView. The page is built twice
 * in sequence: first without a background when the layout is set, then again with a background
 * Content once LoadCustom's fetch succeeds on the UI thread. Messages from the page that contain
 * "button_action" become ButtonActionReceived calls. These record tracker events, log the user in
 * from JSON sent by the page, open external links, and hide the panel. After a login,
 * ReqireLoginComplete returns the app to the URL stored by SetLastUrl.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using CydeRio.Core;
using Android.Widget;
using Android.Graphics;
using Android.Views;

using BrateLin;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Webkit;
using CydeRio.UI;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Collections.Specialized;
using Android.Net;

namespace CydeRio.UI.CoreV5
{
    [Activity(Label = "Wake Up!")]
    public class CustomLoginPanel : AppHtmlPopupPanel, IBackablePopup
    {
        protected string mContentId = "-1";
        /// <summary>
        /// The URL ReqireLoginComplete navigates to after login; it stays "-1" unless SetLastUrl is
        /// called.
        /// </summary>
        protected string mLastUrl = "-1";
        /// <summary>
        /// Stays null until the fetch in LoadCustom succeeds; while null, SetupUI defines the page
        /// variable as null.
        /// </summary>
        protected Content backgroundContent = null;

        /// <summary>
        /// One-shot callback: on "user_loggedin" it runs in place of ReqireLoginComplete and is
        /// then cleared.
        /// </summary>
        public Action onLoginCompletedAction;

        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
            // The hud reuses this panel, and a new layout needs its page built again.
            mSetupDone = false;

            // mSetupDone is checked and set only on the UI thread: this call builds the page unless
            // it is built, and the content callback builds it again with its background.
            CydeRio_Tools.RunOnUIThread(() => {

                if (!mSetupDone)
                {
                    mSetupDone = true;
                    SetupUI();
                }
            });
        }

        /// <summary>
        /// Hides the panel with the single-argument HidePanel and returns true; it does not
        /// navigate to mLastUrl.
        /// </summary>
        public bool OnBackPressedInPopup()
        {
            MainActivity.INSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel));

            return true;
        }

        public override void LoadCustom(string aOpt1, string aOpt2, NameValueCollection aParams)
        {
            base.LoadCustom(aOpt1, aOpt2, aParams);

            // Int32.Parse throws if the header id text is not a number. On failure only a log line
            // is written and the page keeps no background.
            CydeRio_Services.INSTANCE.GetContent(Int32.Parse(Lang.ACCOUNT_CREATE_HEADER_ID), "BaseContent",
                                                  (Content aContent) =>
                                                  {

                                                      // Runs on the UI thread, so it cannot race with the
                                                      // check in SetContentView. It always rebuilds the
                                                      // page, even if that queued call has already built
                                                      // it without a background.
                                                      CydeRio_Tools.RunOnUIThread(() =>
                                                      {
                                                          backgroundContent = aContent;

                                                          // If this runs before the queued action from
                                                          // SetContentView, that action sees the flag set and
                                                          // skips its build, so the page is built only once,
                                                          // with its background.
                                                          mSetupDone = true;
                                                          SetupUI();
                                                      });

                                                  },
                                                  (string aError) =>
                                                  {
                                                      Console.WriteLine("CustomLoginPanel API Fail: " + aError);
                                                  });

        }

        public void SetLastUrl(string aUrl)
        {
            mLastUrl = aUrl;
        }

        /// <summary>
        /// Builds the page from three parts: a JS snippet that defines backgroundContent, script
        /// and style file lists given to Custom_WebHelper, and an empty customJS. The resulting
        /// HTML goes into the view tagged WEBVIEW.
        /// </summary>
        public override void SetupUI()
        {
            base.SetupUI();
            string backgroundJS = "";
            if (backgroundContent != null)
            {
                // Formatting.None gives single-line JSON, which is pasted in as the object
                // literal. For example, RawData {"id":5} produces
                // "backgroundContent.initialize({"id":5});".
                backgroundJS += "var backgroundContent = new Content(); backgroundContent.initialize(" + backgroundContent.RawData.ToString(Newtonsoft.Json.Formatting.None) + ");";
            }
            else
            {
                backgroundJS += "var backgroundContent = null;";
            }

            string customJS = "";

            string headerSrc = new Custom_WebHelper(new string[] { "jquery.ui.widget.js", "jquery.iframe-transport.js", "jquery.fileupload.js", "CustomLoginPanel.js" }, 
                                                    new string[] { "CustomLoginPanel.css" }, backgroundJS, customJS, "").GetHTML();
			SetUpWebview(Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW), headerSrc, "rad");

			// The transparent background is set here and set again in OnWebviewLoadCompleted once
			// the page has loaded.
			Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW).SetBackgroundColor(Color.Transparent);
		}

		protected override void OnWebviewLoadCompleted()
		{
			base.OnWebviewLoadCompleted();
			Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW).SetBackgroundColor(Color.Transparent);
		}

        protected override void ViewStringUrl(string aUrl, NameValueCollection aParams)
        {
            base.ViewStringUrl(aUrl, aParams);

        }

        protected override void EmbeddableMessageReceived(string aMessage, NameValueCollection aParams)
        {
            // This is a substring test, so any message text that contains "button_action" is
            // treated as a button press. Its action and id come from the parameters, and are null
            // if they are absent.
            if (aMessage.Contains("button_action"))
            {
                string action = aParams["action"];
                string myId = aParams["id"];
                ButtonActionReceived(action, myId, aParams);
            }
			else
			{
				base.EmbeddableMessageReceived(aMessage, aParams);
			}
        }

        public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
        {
            // The base handler runs for every action. An action not listed below gets only that
            // base handling.
            base.ButtonActionReceived(aAction, aId, aParams);

            switch (aAction)
            {
                // Closes without ReqireLoginComplete, so no navigation to mLastUrl happens.
                case "close_modal":
					CydeRio_Tracker.TrackEvent("Login", "Cancel", "Tap");
                    MainActivity.INSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel));
                    break;
                case "already_have_account":
					CydeRio_Tracker.TrackEvent("Login", "Login", "Tap");
                    // Hands off to the app's login flow; when that reports completion, this panel
                    // hides and returns to mLastUrl.
                    CydeRio_App.INSTANCE.RequireLogin(() => 
                    { 
                        ReqireLoginComplete();  
                    });                    
                    break;
                case "privacy":
					CydeRio_Tracker.TrackEvent("Login", "Privacy", "Tap");
                    Privacy();
                    break;
                case "terms":
					CydeRio_Tracker.TrackEvent("Login", "Terms", "Tap");
                    Terms();
                    break;
                case "more_info":
					CydeRio_Tracker.TrackEvent("Login", "More Info", "Tap");
					Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(CydeRio.Core.Lang.MOREINFOURL));
                    // Needed because the activity is started from BaseContext rather than from an
                    // Activity; Android requires NEW_TASK when starting an activity from a
                    // non-Activity context.
                    intent.AddFlags(ActivityFlags.NewTask);
                    BaseContext.StartActivity(intent);
                    break;
                case "account_created":

					CydeRio_App.INSTANCE.ChangeLoadingPanel("Account Created!");
					// The "Account Created!" message stays up until this delayed hide, which is
					// given 2000.
					CydeRio_App.INSTANCE.HideLoadingPanel(2000);
					CydeRio_Tracker.TrackEvent("Login", "Created Account", "Tap");

                    // JToken.Parse throws if the page sends no "user" parameter or sends invalid
                    // JSON, and the steps after it are then skipped.
                    var newUser = JToken.Parse(aParams["user"]);
                    CydeRio_App.INSTANCE.currentUser.Login(newUser);

                    // Navigates to the app's opening URL, then ReqireLoginComplete navigates again
                    // to mLastUrl, so the later navigation is the last one requested.
                    CydeRio_App.INSTANCE.NavigateToUrl(Confg.APP_OPENURL);
                    ReqireLoginComplete();
                    break;
                case "user_loggedin":
                    CydeRio_Tracker.TrackEvent("Login", "Login", "Tap");
                    var loggedUser = JToken.Parse(aParams["user"]);
                    CydeRio_App.INSTANCE.currentUser.Login(loggedUser);
					CydeRio_App.INSTANCE.RegisterDevice(null);

                    if (onLoginCompletedAction != null)
                    {
                        // Task.Run runs the callback on a thread-pool thread, not the UI thread.
                        // Clearing it afterwards means a later login does not run it again.
                        Task.Run(onLoginCompletedAction);
                        onLoginCompletedAction = null;
                    }
                    else
                    {
                        ReqireLoginComplete();
                    }

                    // Runs on both branches, so on the ReqireLoginComplete path the panel is
                    // hidden twice: once with slideDown, then once more here.
                    MainActivity.INSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel));
                    break;
            }
        }

        public virtual void Privacy()
        {
            // Opens the link with ACTION_VIEW in whatever app handles it; NEW_TASK is set for the
            // same reason as in "more_info".
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(CydeRio.Core.Confg.APP_PRIVACYPOLICY));
            intent.AddFlags(ActivityFlags.NewTask);
            BaseContext.StartActivity(intent);
        }

        public virtual void Terms()
        {
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(CydeRio.Core.Confg.APP_TERMSOFSERVICE));
            intent.AddFlags(ActivityFlags.NewTask);
            BaseContext.StartActivity(intent);
        }

        public virtual void ReqireLoginComplete()
        {
            LinearLayout panel = FindViewById<LinearLayout>(Resource.Id.myPanel);
            // Uses the slideDown animation, unlike the single-argument HidePanel calls elsewhere
            // in this class.
            ProjectMainActivity.PINSTANCE.HidePanel(panel, ProjectMainActivity.PINSTANCE.slideDown);
			// If SetLastUrl was never called, the string "-1" is passed here.
			Custom_App.CINSTANCE.NavigateToUrl(mLastUrl);
        }
    }
}
