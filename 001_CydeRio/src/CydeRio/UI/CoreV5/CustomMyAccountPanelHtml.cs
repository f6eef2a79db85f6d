/*
 * HTML account editor. SetContentView starts a fetch for header Content. LoadCustom sets the hud
 * section to "Groups" and builds the page straight away without a header. When the fetch succeeds,
 * the page is rebuilt on the UI thread with the header injected as JS. Page actions either refresh
 * the app's stored user from JSON the page sends, or hide the panel and return to the URL stored
 * by SetLastUrl.
 */
using System;

using Android.App;
using Android.Content.Res;
using CydeRio.Core;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Webkit;
using BrateLin;
using CydeRio.UI;
using static Android.Support.V4.Widget.SwipeRefreshLayout;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;


namespace CydeRio.UI.CoreV5
{
    [Activity(Label = "Wake Up!")]
    public class CustomMyAccountPanelHtml : AppHtmlPopupPanel
    {
        protected string mContentId = "-1";
        protected string mListId = "-1";
        protected string mLastUrl = "-1";

        protected bool mSetupUi = false;

        /// <summary>
        /// Stays null until the fetch started in SetContentView succeeds.
        /// </summary>
        protected Content headerContent;

        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);

            // Int32.Parse throws if the header id text is not a number. If the fetch fails, only a
            // log line is written and the page keeps no header.
            CydeRio_Services.INSTANCE.GetContent(Int32.Parse(Lang.EDIT_ACCOUNT_HEADER_ID), "BaseContent",
                                                  (Content aContent) =>
                                                  {
                                                      CydeRio_Tools.RunOnUIThread(() =>
                                                      {
                                                          headerContent = aContent;

                                                          // No flag guards this call, so the page can be built
                                                          // twice: once from LoadCustom and again here.
                                                          SetupUI();
                                                      });

                                                  },
                                                  (string aError) =>
                                                  {
                                                      Console.WriteLine("CustomMyAccountPanel API Fail: " + aError);
                                                  });
        }

        public override void LoadCustom(string aOpt1, string aOpt2, NameValueCollection aParams)
        {
            CydeRio.Core.CydeRio_App.INSTANCE.hud.SetSection("Groups");
            base.LoadCustom(aOpt1, aOpt2, aParams);

            // Builds the page at once without waiting for the header fetch.
            SetupUI();
        }

        public void SetLastUrl(string aUrl)
        {
            mLastUrl = aUrl;
        }

        public override void SetupUI()
        {
            base.SetupUI();
            string headerJS = "";
            if (headerContent != null)
            {
                // RawData is pasted in with its default text form and no trailing semicolon,
                // unlike the login panel's Formatting.None.
                headerJS += "var headerContent = new Content(); headerContent.initialize(" + headerContent.RawData + ")";
            }
            else
            {
                headerJS += "var headerContent = null;";
            }
            string headerSrc = new Custom_WebHelper(new string[] { "jquery.ui.widget.js", "jquery.iframe-transport.js", "jquery.fileupload.js", "CustomEditAccountPanel.js" }, 
                                                    new string[] { "CustomEditAccountPanel.css" }, headerJS, "", "").GetHTML();

            // The finished HTML is loaded into the view tagged WEBVIEW, the same way the login
            // panel loads its page.
            SetUpWebview(Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW), headerSrc, "rad");

			Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW).SetBackgroundColor(Color.Transparent);
		}

		protected override void OnWebviewLoadCompleted()
		{
			base.OnWebviewLoadCompleted();
			// Transparency is applied again after the page has loaded, as well as in SetupUI.
			Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW).SetBackgroundColor(Color.Transparent);
		}

		protected override void ViewStringUrl(string aUrl, NameValueCollection aParams)
        {
            base.ViewStringUrl(aUrl, aParams);

        }

        public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
        {
            base.ButtonActionReceived(aAction, aId, aParams);

            switch (aAction)
            {
                case "updated_user":
                    CydeRio_Tracker.TrackEvent("Update", "Update", "Tap");
                    // Throws if "user" is missing or is not valid JSON, and the save, notification
                    // and device steps after it are then skipped.
                    var newUser = JToken.Parse(aParams["user"]);
                    CydeRio_App.INSTANCE.currentUser.Login(newUser);
                    // After the logged-in user is replaced, it is saved to preferences, the
                    // notification count is reloaded, and the device is registered again, in that
                    // order.
                    CydeRio_App.INSTANCE.SaveUserToPrefs();
                    CydeRio_App.INSTANCE.LoadNotificationCount();
					CydeRio_App.INSTANCE.RegisterDevice(null);
                    break;
                case "hide_panel":
                    // Despite its name, this only hides the panel with slideDown and navigates to
                    // mLastUrl, which is "-1" unless it was set.
                    ReqireLoginComplete();
                    break;
            }
        }

        public virtual void ReqireLoginComplete()
        {
            LinearLayout panel = FindViewById<LinearLayout>(Resource.Id.myPanel);
            ProjectMainActivity.PINSTANCE.HidePanel(panel, ProjectMainActivity.PINSTANCE.slideDown);
            Custom_App.CINSTANCE.NavigateToUrl(mLastUrl);
        }
    }
}
