/*
 * Shows the user's favorites list in the shared webview panel, headed by one content item that is
 * fetched first. LoadCustom requests the content whose id is held in Lang.MY_FAVORITES_HEADER_ID.
 * Either way, the result lands on the UI thread, headerContent is set to the item or to null, and
 * SetupUI builds the page. SetupUI exposes headerContent to the page script, then loads the page,
 * adds refresh and subscribes to notifications. Notifications and refresh call window.refresh(),
 * and OnDestroy unsubscribes.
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
	public class MyActionContentListPanel:CydeRio.UI.CoreV5.CustomWebviewPanel
	{
		protected int mListId;
	 	/// <summary>
	 	/// Header item for the page; it is null after a failed fetch.
	 	/// </summary>
	 	protected Content headerContent;
		public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{
			base.LoadCustom (aOpt1, aOpt2, aParams); //really important!
            CydeRio_App.INSTANCE.hud.SetSection("My Favorites");

						// int.Parse throws if the id text is not an integer. On API failure
						// the page is built without its header.
						CydeRio_Services.INSTANCE.GetContent (int.Parse(Lang.MY_FAVORITES_HEADER_ID), "BaseContent", delegate(Content aContent) {
							CydeRio_Tools.RunOnUIThread(delegate
						    		{
							
										// Set before SetupUI, which reads it when building the
										// script.
										headerContent = aContent;
                                        SetupUI();
									});
							 
						}, delegate(string aError) {
							System.Console.WriteLine ("MyActionContentListPanel API Fail: " + aError);
							CydeRio_Tools.RunOnUIThread(delegate
								{
									// Cleared explicitly, so a failure after an earlier success
									// leaves no old header behind.
									headerContent = null;
									SetupUI();
								});
						});


		}

        public void SetupUI()
	    {
            CydeRio_App.INSTANCE.HideLoadingPanel();
            string preGlobalScript = "";

            // The page always gets a headerContent global: either a Content built from the raw
            // data, or null.
            if (headerContent != null)
            {
                preGlobalScript += "var headerContent = new Content(); headerContent.initialize(" + headerContent.RawData + ")";
            }
            else
            {
                preGlobalScript += "var headerContent = null;";
            }

            string[] jsFiles = { "BaseContentList.js", "MyActionContentListPanel.js", "moment.min.js"};
            string[] cssFiles = { "BaseContentList.css", "MyActionContentListPanel.css"};
            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();
            
            SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);

            AddRefresh();
			// Removing before adding keeps a single subscription if SetupUI runs more than once.
			CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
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
