/*
 * Shows the user's profile page in a web view with file-upload scripts. SetupUI runs from
 * SetContentView, so the page is built when the layout is set; LoadCustom only defers to base.
 * SetupUI sets the HUD section, loads the page and subscribes to notifications, which make the
 * page call window.refresh. Page buttons either close the panel or, after an account update, log
 * the returned user in again and push the stored user back to the page. Any other action goes to
 * base.
 */
using System;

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

namespace App.Shared
{
    [ActivityAttribute(Label = "Wake Up!")]
    public class MyProfilePanel : CydeRio.UI.CoreV5.CustomWebviewPanel
    {

        /// <summary>
        /// SetupUI runs after base.SetContentView, so the web view it looks up by the WEBVIEW tag
        /// already exists in the layout.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
            SetupUI();
        }

        /// <summary>
        /// Removing the handler from the app-wide event stops the singleton from holding this
        /// destroyed panel and calling into it.
        /// </summary>
        protected override void OnDestroy()
        {
            CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
            base.OnDestroy();
        }


        public override void LoadCustom(string aOpt1, string aOpt2, System.Collections.Specialized.NameValueCollection aParams)
        {
            base.LoadCustom(aOpt1, aOpt2, aParams);


        }

        public void SetupUI()
        {


            var preGlobalScript = "";

            var js = new System.Collections.Generic.List<string>();
            js.Add("jquery.ui.widget.js");
            js.Add("jquery.iframe-transport.js");
            js.Add("jquery.fileupload.js");
            js.Add("MyProfilePanel.js");


            var css = new System.Collections.Generic.List<string>();
            css.Add("MyProfilePanel.css");


            CydeRio_App.INSTANCE.hud.SetSection("My Profile");
            var html = new Custom_WebHelper(js.ToArray(), css.ToArray(), preGlobalScript, "", "").GetHTML();

            SetUpWebview(BrateLin.Utils.CastedViewWithTag<BrateLin.SwipeableWebView>(this, WEBVIEW), html, CydeRio_App.INSTANCE.lastFullUrl);




            CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;



        }

        protected virtual void GotNotification(String aUrl)
        {

            CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);

        }





        public override void ButtonActionReceived(string aAction, string aId, System.Collections.Specialized.NameValueCollection aParams)
        {



            switch (aAction)
            {


                case "close":
                    {
                        // Hides the custom_panel layout using the main activity's slideDown
                        // animation.
                        BrateLin.ProjectMainActivity.PINSTANCE.HidePanel(FindViewById<LinearLayout>(BrateLin.Resource.Id.custom_panel), BrateLin.ProjectMainActivity.PINSTANCE.slideDown);
                        break;
                    }

                case "account_updated":
                    {

                        CydeRio_Tracker.TrackEvent("Account", "Update", "Success");
                        // The user parameter must hold JSON text; JToken.Parse throws on malformed
                        // input.
                        var userStuff = Newtonsoft.Json.Linq.JToken.Parse(aParams["user"]);
                        CydeRio_App.INSTANCE.currentUser.Login(userStuff, false);

                        // Sends the app's stored user back to the page, not the raw parameter. It
                        // is serialized without formatting so it fits inside one setAppUser(...)
                        // call.
                        CydeRio_Tools.EvaluateJavascript("setAppUser(" + CydeRio_App.INSTANCE.currentUser.ToJson().ToString(Newtonsoft.Json.Formatting.None) + ")", mWebView);

                        CydeRio_App.INSTANCE.HideLoadingPanel();

                        break;
                    }




                default:
                    {
                        // Actions not handled here, such as anything other than close or
                        // account_updated, get the base panel's handling.
                        base.ButtonActionReceived(aAction, aId, aParams);
                        break;
                    }


            }

        }


    }
}
