/*
 * Lists resources in the shared webview panel, with an optional preselected sort. LoadCustom
 * stores aOpt1 and aOpt2 and calls SetupUI on the UI thread. SetupUI writes aOpt2 into the page as
 * the preSort global, loads the list page, adds refresh and subscribes to notifications.
 * Notifications and refresh call window.refresh(), and OnDestroy unsubscribes.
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
	public class ResourcesListPanel:CydeRio.UI.CoreV5.CustomWebviewPanel
	{
		protected int mListId;
		/// <summary>
		/// Both are kept from LoadCustom; in this class only mOpt2 is read, by SetupUI.
		/// </summary>
		protected string mOpt1;
		protected string mOpt2;
		public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{
			base.LoadCustom (aOpt1, aOpt2, aParams); //really important!
		    CydeRio_App.INSTANCE.hud.SetSection("Resources");
			mOpt1 = aOpt1;
			mOpt2 = aOpt2;
            CydeRio_Tools.RunOnUIThread(delegate
                {
                    SetupUI();
                });
            

		}

        public void SetupUI()
	    {
            CydeRio_App.INSTANCE.HideLoadingPanel();
            string preGlobalScript = "";
            // aOpt2 is written as a single-quoted JS string escaped by JsonConvert, with
            // HTML-sensitive characters escaped too.
            preGlobalScript += "var preSort = " + Newtonsoft.Json.JsonConvert.ToString(mOpt2, '\'', Newtonsoft.Json.StringEscapeHandling.EscapeHtml) + ";";
            string[] jsFiles = { "BaseContentList.js", "ResourcesListPanel.js", "moment.min.js"};
            string[] cssFiles = { "BaseContentList.css", "ResourcesListPanel.css"};
            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();
            
		    SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);

            AddRefresh();
			// Removed first, so a reused panel subscribes once.
			CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
			// Removing before adding leaves one subscription when SetupUI runs again.
			CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;
        }

        protected override void OnDestroy ()
        {
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            base.OnDestroy ();
        }

        /// <summary>
        /// aUrl is ignored; each notification reloads the page.
        /// </summary>
        protected virtual void GotNotification(string aUrl)
        {
            //trigger auto refresh
            CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
        }

        public override void Refresh (object sender, System.EventArgs e)
		{
			base.Refresh (sender, e);
			CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
		}

	    /// <summary>
	    /// Every action is ignored.
	    /// </summary>
	    public override void ButtonActionReceived (string aAction, string aId, NameValueCollection aParams)
	    {  
		    switch (aAction) {
		    case "example_button_action":
			    break;
		    }
        }
	}
}
