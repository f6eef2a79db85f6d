/*
 * Hosts the community prayer wall as a web page inside the shared webview panel. LoadCustom runs
 * the base setup first. Then, on the UI thread, it names the section, sets the bottom navigation
 * to "Community" and calls SetupUI. SetupUI builds HTML from the shared list files and this
 * panel's own, loads it, adds refresh and subscribes to app notifications. A notification or a
 * refresh both end in window.refresh() inside the page, and OnDestroy drops the subscription.
 * Login requests from the page are handled here; every other page message goes to the base class.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using System.Collections.Specialized;
using CydeRio.Core;

namespace App.Shared{
	[Activity (Label = "Wake Up!")]			
	public class CommunityListPanel:CydeRio.UI.CoreV5.CustomWebviewPanel
	{
		protected int mListId;
	 	public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{
			base.LoadCustom (aOpt1, aOpt2, aParams); //really important!

 			CydeRio_Tools.RunOnUIThread(delegate
		    {
                CydeRio_App.INSTANCE.hud.SetSection("Prayer Wall");
                var nav = BrateLin.ProjectMainActivity.PINSTANCE.bottomNavigationCell;
                nav.SetPage(new System.Collections.Generic.List<string>(){"Community"});

                SetupUI();
			});
		}

        public void SetupUI()
	    {
            CydeRio_App.INSTANCE.HideLoadingPanel();
            string preGlobalScript = "";
            // Each array pairs the shared BaseContentList file with this panel's own file;
            // Custom_WebHelper combines them with the empty pre-global script into one HTML
            // string.
            string[] jsFiles = { "BaseContentList.js", "CommunityListPanel.js"};
            string[] cssFiles = { "BaseContentList.css", "CommunityListPanel.css"};
            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();

	        SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);

            AddRefresh();
			// Removing before adding keeps a single handler even if SetupUI runs again on the same
			// instance; removing a handler that was never added does nothing.
			CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
			CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;
        }

        protected override void OnDestroy ()
        {
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            base.OnDestroy ();
        }

        /// <summary>
        /// aUrl is not used; any received notification makes the page reload its list through its
        /// own window.refresh().
        /// </summary>
        protected virtual void GotNotification(string aUrl)
        {
            //trigger auto refresh
            CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
        }

        /// <summary>
        /// The base refresh runs first, then the page is asked to reload its data.
        /// </summary>
        public override void Refresh (object sender, System.EventArgs e)
		{
			base.Refresh (sender, e);
			CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
		}

		protected override void EmbeddableMessageReceived (string aMessage, NameValueCollection aParams){
            // Any message containing "://login" is consumed here and never reaches the base
            // handler.
            if(aMessage.Contains("://login")){
                // If a user is already logged in, the message is only logged and dropped.
                if(CydeRio_App.INSTANCE.currentUser.IsLoggedIn()){
                    Console.WriteLine("user is already logged in, this is a weird place to get to.. some kind of race condition.");
                    return;
                }
                // After login the page gets the user as JSON and is re-embedded. mWebView is checked
                // because the panel may be gone by the time login finishes.
                CydeRio_App.INSTANCE.RequireLogin(delegate
                    {
                        if(mWebView != null){
                            CydeRio_Tools.EvaluateJavascript("setAppUser(" + CydeRio_App.INSTANCE.currentUser.ToJson().ToString(Newtonsoft.Json.Formatting.None) + ");  reembed();", mWebView);
                        }

                    }
                );
                return;
            }
            // Messages other than login fall through to the shared handling.
            base.EmbeddableMessageReceived (aMessage, aParams);
        }

	    public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
	    {	
	        // Only "community_create_content" does anything: it opens the create panel with a null
	        // argument. Every other action is ignored, and the base class is not called.
	        switch (aAction)
	        {
                case "community_create_content":
                    Custom_App.CINSTANCE.ShowCommunityCreatePanel(null);
	                break;
	        }
	    }
	}
}
