/*
 * Content page with comments whose scripts and stylesheets come from the caller. SetOptions stores
 * the script and style lists and passes the remaining options to the base SetOptions. SetupUI
 * builds HTML that embeds the content's raw JSON as mContent, loads it into the tagged WebView and
 * makes its background transparent. SetOptions must therefore run before SetupUI.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using CydeRio.UI.CoreV5;
using BrateLin;
using Newtonsoft.Json.Linq;


namespace CydeRio.Core
{
    [Activity(Label = "Wake Up!")]
    public class ConversationWebviewPanel : ContentPanelHtmlComments
    {
        /// <summary>
        /// File names handed to the web helper in SetupUI; they are set only through SetOptions.
        /// </summary>
        protected string[] mJs;
        protected string[] mCss;
        protected ThreadableListPanel mThreadManager;

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }


        protected override void PrepareControls()
        {
            base.PrepareControls();
            mPageWebView = Utils.CastedViewWithTag<WebView>(this, WEBVIEW);
        }

        public virtual void SetOptions(string[] aJs, string[] aCss, int aLink, int aParentThreadId, int aFilter, bool aShowComments)
        {
            this.mJs = aJs;
            this.mCss = aCss;
            this.SetOptions(aLink, aParentThreadId, aFilter, aShowComments);
        }


        protected override void OnWebviewLoadCompleted()
        {
            base.OnWebviewLoadCompleted();

            
        }


        protected override void SetupUI()
        {
            base.SetupUI();

            // RawData is concatenated with its default string form, so the JSON sits inside the
            // initialize call as an object literal.
            var js = "var mContent = new Content(); mContent.initialize(" + this.mContent.RawData + "); ";

            var helper = new Custom_WebHelper(mJs, mCss, js, "");
            helper.bodyClasses = "";
            var html = helper.GetHTML();
            // The WebView is looked up again here, so SetupUI does not depend on PrepareControls
            // having run.
            mPageWebView = Utils.CastedViewWithTag<WebView>(this, WEBVIEW);
            SetUpWebview (mPageWebView, html, "rad"); 


            mPageWebView.SetBackgroundColor(Color.Transparent);
        }
    }



}
