/*
 * Lists media in the shared webview panel, optionally preselecting a sort and a tag. LoadCustom
 * keeps aOpt1, aOpt2 and the params. SetupUI, run on the UI thread, turns them into page globals:
 * preSort from aOpt2, and preSortTagValue from the pre_sort_tag param when aOpt2 is audio or
 * video. The page is then loaded, refresh is added and notifications are subscribed. Notifications
 * and refresh both call window.refresh(), and OnDestroy unsubscribes.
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
using System.Globalization;
using CydeRio.Core;

namespace App.Shared{
	[Activity (Label = "Wake Up!")]			
	public class MediaListPanel:CydeRio.UI.CoreV5.CustomWebviewPanel
	{
		protected int mListId;
        protected string mOpt1;
        protected string mOpt2;
        /// <summary>
        /// Kept so SetupUI, which runs later on the UI thread, can read pre_sort_tag.
        /// </summary>
        protected NameValueCollection mConstructParams;

		public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{
			base.LoadCustom (aOpt1, aOpt2, aParams); //really important!
            CydeRio_App.INSTANCE.hud.SetSection("Media");

			mOpt1 = aOpt1;
			mOpt2 = aOpt2;
            mConstructParams = aParams;

            CydeRio_Tools.RunOnUIThread(delegate
                {
                    SetupUI();
                });
            

		}

        public void SetupUI()
	    {
            CydeRio_App.INSTANCE.HideLoadingPanel();
            string preGlobalScript = "";
            // JsonConvert.ToString with a single-quote delimiter and EscapeHtml produces an
            // escaped JS string literal, so "audio" becomes 'audio'.
            preGlobalScript += "var preSort = " + Newtonsoft.Json.JsonConvert.ToString(mOpt2, '\'', Newtonsoft.Json.StringEscapeHandling.EscapeHtml) + ";";
            // Tag preselection applies only to these two sorts; for any other aOpt2, pre_sort_tag
            // is ignored.
            if(mOpt2 == "audio" || mOpt2 == "video") {
                // NameValueCollection returns null for a missing key, so in that case no
                // preSortTagValue global is written.
                if(mConstructParams["pre_sort_tag"] != null){
                    string preSortTag = mConstructParams["pre_sort_tag"];
                    decimal preSortTagNumber;
                    // Text that parses as an invariant-culture decimal is inserted bare as a JS
                    // number, so "12" gives var preSortTagValue = 12. Anything else, such as
                    // "sermons", becomes a double-quoted escaped string.
                    if (decimal.TryParse(preSortTag, NumberStyles.Float, CultureInfo.InvariantCulture, out preSortTagNumber)) {
                        preGlobalScript += " var preSortTagValue = " + preSortTag + ";";
                    } else {
                        preGlobalScript += " var preSortTagValue = " + Newtonsoft.Json.JsonConvert.ToString(preSortTag, '"', Newtonsoft.Json.StringEscapeHandling.EscapeHtml) + ";";
                    }
                }
            }
            string[] jsFiles = { "BaseContentList.js", "MediaListPanel.js", "moment.min.js"};
            string[] cssFiles = { "BaseContentList.css", "MediaListPanel.css"};
            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();
            
		    SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);

            AddRefresh();
			// Removed first, so a reused panel subscribes once.
			CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
			// Removing before adding keeps one subscription across repeated SetupUI calls.
			CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;
        }

        protected override void OnDestroy ()
        {
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            base.OnDestroy ();
        }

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
