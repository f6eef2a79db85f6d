/*
 * Hosts a post create-or-edit form in a webview. The group and content ids are set through
 * SetGroupId and SetContentId before loading. LoadCustom then names the section, runs the base
 * setup and calls SetupUI on the UI thread. SetupUI writes both ids as page globals and loads the
 * upload scripts and the form. The loading panel is hidden once the base has handled a URL view.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using System.Collections.Specialized;
using CydeRio;
using BrateLin;
using CydeRio.Core;

namespace CydeRio.UI.CoreV5
{
    [Activity (Label = "Wake Up!")]			
	public class CustomContentCreatePanel:CustomWebviewPanel
    {
        /// <summary>
        /// Both ids are written into the script unquoted, so the default "-1" becomes the number
        /// -1.
        /// </summary>
        protected string mContentId = "-1";
        protected string mListId = "-1";
        public virtual void SetGroupId(string aListId){
            mListId = aListId;
        }
	    public virtual void SetContentId(string aContentId){
	        mContentId = aContentId;
	    }

		public override void LoadCustom (string aOpt1, string aOpt2, NameValueCollection aParams)
		{ 
            // Here the section is set before the base setup runs, not after it.
            CydeRio_App.INSTANCE.hud.SetSection("Groups");
			base.LoadCustom (aOpt1, aOpt2, aParams);
            CydeRio_Tools.RunOnUIThread(delegate
			{
			    SetupUI();
			});
		}

        public void SetupUI()
	    {

            string preGlobalScript = "var mListId = " + mListId + ";";
            // Passing null to SetContentId leaves mUpdateContentId out of the script entirely.
            if (mContentId != null) {
                preGlobalScript += "var mUpdateContentId = " + mContentId + ";";
            }

	        string[] jsFiles = { "jquery.ui.widget.js", "jquery.iframe-transport.js", "jquery.fileupload.js", "GroupPostPanel.js"};
            string[] cssFiles = { "GroupPostPanel.css" };

            string html = new CydeRio.Core.Custom_WebHelper(jsFiles, cssFiles, preGlobalScript).GetHTML();

	        SetUpWebview(Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW), html, "rad");
            //the above treats this as a form of 'content authoring'
        }

     
		/// <summary>
		/// The hide comes after the base call, so the loading panel stays up until the URL has been
		/// handled.
		/// </summary>
		protected override void ViewStringUrl (string aUrl, NameValueCollection aParams)
		{
			base.ViewStringUrl (aUrl, aParams);
			CydeRio_App.INSTANCE.HideLoadingPanel ();
		}

		public override void ButtonActionReceived (string aAction, string aId, NameValueCollection aParams)
		{	//called when any button is clicked in the top menu bar-- MenuButtons, RightMenuButton, TitleMenuButton

		}
	}
}
