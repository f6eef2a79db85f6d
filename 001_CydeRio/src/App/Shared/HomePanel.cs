/*
 * Serves the home screen. LoadCustom runs the base setup, names the section and asks
 * Custom_Services for the home content. On success it passes that content's Id to the app's
 * LoadContent on the UI thread. On failure it shows the error on the loading panel and hides it,
 * passing a delay argument of 3000. SetupUI builds a content page whose script receives
 * todaysContent as JSON when it is set, then loads the page and subscribes to notifications.
 * OnDestroy clears todaysContent.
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
using Android.Graphics;
using CydeRio.Core;

namespace App.Shared{
	[Activity (Label = "Wake Up!")]			
	public class HomePanel:CydeRio.UI.CoreV5.CustomWebviewPanel
	{
		protected int mListId;
		/// <summary>
		/// Content whose raw JSON seeds the page in SetupUI; when null, the page starts without it.
		/// </summary>
		protected Content todaysContent;
	    /// <summary>
	    /// PrepareControls runs on every start, after the base start, as an overridable hook; it is
	    /// empty here.
	    /// </summary>
	    protected override void OnStart ()
		{
			base.OnStart ();
			PrepareControls ();
		}

		public override void SetContentView (int layoutResID)
		{
			base.SetContentView (layoutResID);
		}

		protected virtual void PrepareControls ()
		{		 
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Cleared after the base teardown so the destroyed panel keeps no content object.
			todaysContent = null;
		}

		public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{
			base.LoadCustom (aOpt1, aOpt2, aParams); //really important!
			CydeRio_App.INSTANCE.hud.SetSection("Home");

            // The success callback can arrive off the UI thread, so loading goes through
            // RunOnUIThread; a failure is shown on the loading panel, which then hides.
            Custom_Services.DINSTANCE.GetHome(
                delegate(Content homeContent)
                {
                    CydeRio_Tools.RunOnUIThread(delegate
                        {
                            CydeRio_App.INSTANCE.LoadContent(homeContent.Id);
                        }
                    );
                },delegate(string message){
                    Console.WriteLine ("BasePanel GetContent Error: " + message);
                    CydeRio_App.INSTANCE.ChangeLoadingPanel(message);
                    CydeRio_App.INSTANCE.HideLoadingPanel(3000);
                });	
		}

        public void SetupUI()
	    {
            CydeRio_App.INSTANCE.HideLoadingPanel();
            string preGlobalScript = "";

             //additional script for @content
            if(todaysContent != null){
                // Formatting.None keeps the JSON on one line, so it sits inline in the generated
                // script as the argument to mContent.initialize.
                preGlobalScript += "var mContent = new Content(); mContent.initialize(" + todaysContent.RawData.ToString(Newtonsoft.Json.Formatting.None) + ");";
            }


            string[] jsFiles = { "ContentPage.js", "ThreadableListWebviewPanel.js", "moment.min.js"};
            string[] cssFiles = { "ContentPage.css", "ThreadableListWebviewPanel.css"};

            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();
	        SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);
		 
            AddRefresh();
			CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;           
        }

        protected virtual void GotNotification(string aUrl)
        {
            //trigger auto refresh
            CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
        }

        /// <summary>
        /// The base refresh runs first, then the page reloads through window.refresh().
        /// </summary>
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
