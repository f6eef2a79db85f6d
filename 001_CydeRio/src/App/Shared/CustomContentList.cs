/*
 * Shows a web-based content list for favorites, the store, search results or a named bucket.
 * LoadCustom picks the HUD section title and the tracked screen name from the query parameters. It
 * then runs SetupUI on the UI thread, which builds a page whose preamble script sets the STORE,
 * FAVORITES and BUCKET globals, loads it into the swipeable web view, and subscribes to app
 * notifications. Notifications and Refresh both call window.refresh in the page, and OnDestroy
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Android.OS;

using CydeRio.Core;
using CydeRio.UI;

using App.Shared;

namespace App.Shared
{
    [ActivityAttribute(Label = "Wake Up!")]
    public class CustomContentList : CydeRio.UI.CoreV5.CustomWebviewPanel
    {



        /// <summary>
        /// Removing the handler from the app-wide event stops the singleton from holding this
        /// destroyed panel and calling into it.
        /// </summary>
        protected override void OnDestroy()
        {
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            base.OnDestroy();
        }


        /// <summary>
        /// The first matching flag decides the section and the tracked screen: favorites=true, then
        /// store=true, then any search value, then the bucket. For example,
        /// display=Clips&amp;bucket=Video shows the title 'Clips' but tracks 'Video'.
        /// </summary>
        public override void LoadCustom(string aOpt1, string aOpt2, System.Collections.Specialized.NameValueCollection aParams)
        {
            base.LoadCustom(aOpt1, aOpt2, aParams);

            if (aParams["favorites"] == "true")
            {
                CydeRio_App.INSTANCE.hud.SetSection("Favorites");
                CydeRio_Tracker.TrackScreen("Favorites");
            }
            else if (aParams["store"] == "true")
            {
                CydeRio_App.INSTANCE.hud.SetSection("Store");
                CydeRio_Tracker.TrackScreen("Store");
            }
            else if (aParams["search"] != null)
            {
                CydeRio_App.INSTANCE.hud.SetSection("Search");
                CydeRio_Tracker.TrackScreen("Search");
            }
            else
            {
                if (aParams["display"] != null)
                {
                    CydeRio_App.INSTANCE.hud.SetSection(aParams["display"]);
                }
                else
                {
                    CydeRio_App.INSTANCE.hud.SetSection(aParams["bucket"]);
                }
                CydeRio_Tracker.TrackScreen(aParams["bucket"]);
            }


            // Android web views must be used on the UI thread, so page setup is sent there after
            // the titles are set.
            CydeRio_Tools.RunOnUIThread(() =>
            {
                SetupUI(aOpt1, aOpt2, aParams);
            });
        }


        public void SetupUI(string aOpt1, string aOpt2, System.Collections.Specialized.NameValueCollection aParams)
        {


            var preGlobalScript = "";

            // Favorites beats store here too, as in LoadCustom, so the page matches the title.
            if (aParams["store"] == "true" && aParams["favorites"] != "true")
            {
                preGlobalScript = "var STORE = true; var FAVORITES = false; var BUCKET = 'Video,Audio,Document'";
            }
            else if (aParams["favorites"] == "true")
            {
                preGlobalScript = "var STORE = false; var FAVORITES = true; var BUCKET = 'Video,Audio,Document,Event'";
            }
            else
            {
                // JsonConvert.ToString quotes the value with single quotes and escapes HTML
                // characters. So bucket=Video gives var BUCKET = 'Video'; and a missing bucket
                // gives an empty string literal.
                preGlobalScript = "var STORE = false; var FAVORITES = false; var BUCKET = " + Newtonsoft.Json.JsonConvert.ToString(aParams["bucket"] ?? "", '\'', Newtonsoft.Json.StringEscapeHandling.EscapeHtml) + ";";
            }


            // Only file names are listed here; Custom_WebHelper turns them, together with the
            // preamble script, into the page HTML through GetHTML.
            var js = new System.Collections.Generic.List<string>();
            js.Add("jquery-dateFormat.min.js");
            js.Add("jquery.dotdotdot.min.js");
            js.Add("CustomContentListPanel.js");




            var css = new System.Collections.Generic.List<string>();
            css.Add("CustomContentListPanel.css");


            var html = new Custom_WebHelper(js.ToArray(), css.ToArray(), preGlobalScript, "", "").GetHTML();

            // Loads the built page into the swipeable web view found by the WEBVIEW tag, and
            // passes along the app's last full URL.
            SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);




            // LoadCustom can run more than once; the handler is removed first, so it is added once.
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;



        }


        /// <summary>
        /// The URL argument is not used; any notification makes the page run its window.refresh
        /// function.
        /// </summary>
        protected virtual void GotNotification(String aUrl)
        {

            CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);

        }


        /// <summary>
        /// The base refresh runs first, and then the page is told to refresh its list as well.
        /// </summary>
        public override void Refresh(object sender, EventArgs e)
        {
            base.Refresh(sender, e);
            CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
        }





        /// <summary>
        /// Every action falls into the empty default, and base is not called, so page buttons
        /// trigger no native behaviour here.
        /// </summary>
        public override void ButtonActionReceived(string aAction, string aId, System.Collections.Specialized.NameValueCollection aParams)
        {



            switch (aAction)
            {




                default:
                    {

                        break;
                    }


            }

        }


    }
}
