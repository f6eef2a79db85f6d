/*
 * A content list panel that routes page messages and sends sort options once the page has loaded.
 * Every embeddable message goes to the base handler first. Then button_action messages are passed
 * to ButtonActionReceived, and option_selected messages pick an entry from mSortOptions by index.
 * HTML comes from Custom_WebHelper, built from the base's script, stylesheet and pre-global
 * fields.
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
using BrateLin;

namespace CydeRio.UI.CoreV5{
	[Activity (Label = "")]			
	public class CustomContentListHtmlPanel:CydeRio.UI.CoreV5.ContentListWebviewPanel
	{
		protected override void ViewStringUrl (string aString, NameValueCollection aParams)
		{//called when [link] is clicked in body codes
			base.ViewStringUrl (aString, aParams);
		}
		protected override void EmbeddableMessageReceived (string aMessage, NameValueCollection aParams){
            base.EmbeddableMessageReceived (aMessage, aParams);
            // A button_action message returns after dispatch, so it is never also checked for
            // option_selected.
            if(aMessage.Contains("button_action")) {
                string action = aParams["action"];
                string id = aParams["id"];
                ButtonActionReceived(action, id, aParams);
                return;
            }
            // option_index is read with Convert.ToInt16, so "2" picks the third sort option; a
            // missing index converts to 0.
            if(aMessage.Contains("option_selected")){
                OnOptionSelected(mSortOptions[Convert.ToInt16( aParams["option_index"])]);
            }
		}

		public void ButtonActionReceived (string aAction, string aId, NameValueCollection aParams)
		{	//called for native button actions (on_content_press)
			switch(aAction){
				default:
					break;
			}
		}

	    /// <summary>
	    /// Sort types are sent only after the base load completes, so the page is in place to
	    /// receive them.
	    /// </summary>
	    protected override void OnWebviewLoadCompleted()
	    {
	        base.OnWebviewLoadCompleted();
			SetupListView();
	    }

		public void SetupListView()
	    {
			SendSortTypesToWebview();
	    }

	    protected override string GetHtmlFromWebHelper()
	    {
	        return (new CydeRio.Core.Custom_WebHelper (mJavascriptFiles, mCssFiles, mPreGlobalScript)).GetHTML ();
	    }
	}
}
