/*
 * Search page built entirely in a WebView. LoadCustom sets the hud section and builds a page from
 * fixed search scripts and styles on the UI thread, with no embedded data. Button actions are
 * swallowed. Returning to the app reloads the last url.
 */
using CydeRio.UI.CoreV5;
using Android.Webkit;
using System.Collections.Specialized;

namespace CydeRio.Core
{
	using Android.App;
    using Newtonsoft.Json.Linq;

    [Activity(Label = "")]
	public class SearchPanel : CydeRio.UI.CoreV5.CustomWebviewPanel, ICustomPanel
	{
		protected override void ViewStringUrl (string aString, NameValueCollection aParams)
		{
			base.ViewStringUrl(aString, aParams);
		}

		public override void LoadCustom(string aOpt1, string aOpt2, NameValueCollection aParams)
		{
            CydeRio_App.INSTANCE.hud.SetSection("Search");
		    CydeRio_Tools.RunOnUIThread(() =>
		    {
		        // The page takes no response data, so null is passed.
		        this.BuildPage(null);
		    });
		}

		/// <summary>
		/// The response is ignored; the HTML comes only from the listed files with empty
		/// JavaScript.
		/// </summary>
		protected override void BuildPage(JToken response)
		{
			

			var lJs = "";
			
			var lHelper = new Custom_WebHelper(new[] { "moment.min.js", "SearchPanel.js" }, new[] { "SearchPanel.css" }, lJs, "");
            var lHtml = lHelper.GetHTML();
			
			// Loads into mFeaturedWebView, which this class reads but never assigns.
			this.SetUpWebview(mFeaturedWebView, lHtml, "rad");
		}

		/// <summary>
		/// The empty override means no action from the search page reaches the base handling.
		/// </summary>
		public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
		{

		}

        /// <summary>
        /// Navigates back to the app's last url instead of keeping this panel's state.
        /// </summary>
        public override void OnReturnToApp()
        {
            CydeRio_App.INSTANCE.NavigateToUrl(CydeRio_App.INSTANCE.lastUrl);
        }
	}
}
