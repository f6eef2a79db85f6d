/*
 * Hosts a web page for creating or editing a community post. SetupUI builds HTML from fixed
 * scripts and styles plus a line of JavaScript that defines contentToEdit, either from the
 * content's raw JSON or as null. It loads that HTML into the tagged WebView. SetupUI runs both
 * after SetContentView and after LoadCustom, so setContentToEdit must be called before those to
 * open the page in edit mode. A close_modal action or a navigate_to_url message slides the panel
 * down.
 */
using Android.App;

namespace CydeRio.Core
{
    using System;
    using System.Collections.Specialized;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using CydeRio.UI.CoreV5;
    using BrateLin;

    [Activity(Label = "Wake Up!")]
    public class CommunityCreatePanel : AppHtmlPopupPanel, IBackablePopup
    {
        /// <summary>
        /// Null means a new post is being created; otherwise its raw JSON is embedded into the page
        /// for editing.
        /// </summary>
        protected Content contentToEdit;
        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
            // SetupUI runs after the layout is set so the WebView can be found by its tag.
            CydeRio_Tools.RunOnUIThread(() => { this.SetupUI(); });
        }

        /// <summary>
        /// Sets the transparent background again once loading finishes, matching what SetupUI sets
        /// right after the load starts.
        /// </summary>
        protected override void OnWebviewLoadCompleted()
        {
            base.OnWebviewLoadCompleted();

            var wv = Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW);
            wv.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }

        /// <summary>
        /// Hides the popup panel when back is pressed.
        /// </summary>
        public bool OnBackPressedInPopup()
        {
            // Returning true marks the back press as handled.
            MainActivity.INSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel));
            return true;
        }

        public void setContentToEdit(Content aContent)
        {
            this.contentToEdit = aContent;
        }

        /// <summary>
        /// The hud section is set before the base load, and the page is then rebuilt on the UI
        /// thread.
        /// </summary>
        public override void LoadCustom(string aOpt1, string aOpt2, NameValueCollection aParams)
        {
            

            CydeRio_App.INSTANCE.hud.SetSection("Login");
            base.LoadCustom(aOpt1, aOpt2, aParams);
            CydeRio_Tools.RunOnUIThread(() => { this.SetupUI(); });
            
        }

        public override void SetupUI()
        {
            base.SetupUI();
            // JavaScript handed to the web helper; it always defines contentToEdit, so the page
            // script can test it for null.
            var content = "";
            if (contentToEdit != null)
            {
                // For raw data {"id":5} this yields var contentToEdit = new Content();
                // contentToEdit.initialize({"id":5}); and Formatting.None keeps the JSON on one
                // line inside the statement.
                content += "var contentToEdit = new Content(); contentToEdit.initialize(" +
                           this.contentToEdit.RawData.ToString(Newtonsoft.Json.Formatting.None) + ");";
            }
            else
            {
                content += "var contentToEdit = null;";
            }

            var helper = new Custom_WebHelper(new[] { "jquery.ui.widget.js", "CommunityCreatePanel.js", "moment.min.js" }, new[] { "CommunityCreatePanel.css" }, content);
          
            var html = helper.GetHTML();
            var wv = Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW);
            
            this.SetUpWebview(wv, html, "rad");
            wv.SetBackgroundColor(Android.Graphics.Color.Transparent);
           
            
        }

        protected override void ViewStringUrl(string aUrl, NameValueCollection aParams)
        {
            base.ViewStringUrl(aUrl, aParams);
        }

        protected override void EmbeddableMessageReceived(string aMessage, NameValueCollection aParams)
        {
            // The substring test matches the message whatever prefix comes before it. The panel is
            // hidden first, and the base handler still receives the message afterwards.
            if (aMessage.IndexOf("://navigate_to_url") > -1)
            {
                //close the inner panel
                ProjectMainActivity.PINSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel), ProjectMainActivity.PINSTANCE.slideDown);
            }

            base.EmbeddableMessageReceived(aMessage, aParams);
        }

        public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
        {
            // The base handler always runs first, and the cases below only add behavior on top of
            // it.
            base.ButtonActionReceived(aAction, aId, aParams);
            switch (aAction )
            {
                // Cancelling is tracked as an event before the panel slides down.
                case "close_modal":
                    CydeRio_Tracker.TrackEvent("CommunityCreate", "Cancel", "Tap");
                    ProjectMainActivity.PINSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel), ProjectMainActivity.PINSTANCE.slideDown);
                    break;
                case "post_general_share":
                    Console.WriteLine("POST GENERAL SHARE!");
                    break;
                case "post_court_date":
                    Console.WriteLine("POST COURT DATE!");
                    break;
                case "post_physical_healing":
                    Console.WriteLine("POST PUBLIC PRAYER REQUEST!");
                    break;
                default:
                    break;
            
            }
        }

    }
}
