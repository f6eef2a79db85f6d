/*
 * Lists devotions in the shared webview panel and can open with one devotional series preselected.
 * LoadCustom maps aOpt2 to a series index kept in mPreSortTagId, then calls SetupUI on the UI
 * thread. SetupUI writes two globals ahead of the page scripts: aSortDescriptions, the five
 * localized series names, and preSortTagId, an index into that array. Notifications and refresh
 * both call window.refresh() in the page, and OnDestroy removes the notification handler.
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
	public class DevotionsListPanel:CydeRio.UI.CoreV5.CustomWebviewPanel
	{
		protected int mListId;
		/// <summary>
		/// Index into the page's aSortDescriptions array, or -1 for none; it is recomputed on every
		/// LoadCustom.
		/// </summary>
		protected int mPreSortTagId = -1;

        public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{
			base.LoadCustom (aOpt1, aOpt2, aParams); //really important!
		    CydeRio_App.INSTANCE.hud.SetSection("Devotions");
            // Maps each series key to its index in aSortDescriptions; an unknown or null key
            // leaves -1, meaning no preselected series (the hud reuses this panel, so it is reset).
            mPreSortTagId = -1;
            switch (aOpt2) {
                case "nora_cares":
                    mPreSortTagId = 0;
                    break;
                case "standing_firm_mens_devotional":
                    mPreSortTagId = 1;
                    break;
                case "nora_cares_for_kids":
                    mPreSortTagId = 2;
                    break;
                case "hiding_gods_word":
                    mPreSortTagId = 3;
                    break;
                case "espanol":
                    mPreSortTagId = 4;
                    break;
            
            }
            CydeRio_Tools.RunOnUIThread(delegate
                {
                    SetupUI();
                });

		}

        public void SetupUI()
	    {
            CydeRio_App.INSTANCE.HideLoadingPanel();
            // The order here fixes what each index chosen in LoadCustom means: 0 is the first
            // description and 4 the last, so the switch and this list must change together. Each
            // text is placed between double quotes as it stands.
            string preGlobalScript = "var aSortDescriptions = [\"" + Lang.SORT_DESC_GALREVO_CARES + "\", \"" + Lang.SORT_DESC_STANDING_FIRM_MEN + "\", \"" + Lang.SORT_DESC_GALREVO_CARES_KIDS + "\", \"" + Lang.SORT_DESC_HIDING_GODS_WORD + "\", \"" + Lang.SORT_DESC_GALREVO_LE_IMPORTA + "\"];";

            // For aOpt2 = "hiding_gods_word" this appends " var preSortTagId = 3;", which points
            // at the fourth description. An unknown key writes -1.
            preGlobalScript += " var preSortTagId = " + mPreSortTagId.ToString() + ";";
            string[] jsFiles = { "DevotionsListPanel.js", "slick.min.js", "moment.min.js"};
            string[] cssFiles = { "DevotionsListPanel.css", "slick.css"};
            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();
            
		    SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);

            AddRefresh();
			// Removed first, so a reused panel subscribes once.
			CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
			// Removing before adding leaves one subscription even when SetupUI runs again.
			CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;
        }

        protected override void OnDestroy ()
        {
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            base.OnDestroy ();
        }

        /// <summary>
        /// aUrl is ignored; any notification triggers a page reload.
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
