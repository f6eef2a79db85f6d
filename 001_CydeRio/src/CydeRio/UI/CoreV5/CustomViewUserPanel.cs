/*
 * Profile popup for another user, shown as an HTML page. SetUser stores the user, serializes it to
 * compact JSON inside a JS initialize call, and loads the page. Button actions from the page do
 * one of three things: open the account editor, collect and send a message, or confirm and report
 * the user; "hide" and "close" just cancel. Any URL or internal navigation from the page also
 * closes the panel. The message and report service calls use the Id of the user given to SetUser.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.Res;
using CydeRio.Core;
using Android.Widget;
using Android.Media;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Graphics.Drawables;
using Android.OS;
using BrateLin;
using Android.Net;
using RestSharp;
using Android.Util;
using System.Collections.Concurrent;
using static BrateLin.ProjectMainActivity;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
using Plugin.Media;
using Newtonsoft.Json.Linq;
using Android.Webkit;
using static Android.Support.V4.Widget.SwipeRefreshLayout;
using Android.Media.Session;
using Java.Lang;
using System.Collections.Specialized;


namespace CydeRio.UI.CoreV5
{
	[Activity(Label = "Wake Up!")]
	public class CustomViewUserPanel : CustomWebviewPanel, IViewUserPanel
	{
        public const int HIDEBUTTON = 80;

        /// <summary>
        /// Set only by SetUser; the message and report calls read its Id, so SetUser must run
        /// before either.
        /// </summary>
        protected User mProfileUser;
        protected bool mSetupUi = false;

        protected virtual void OnClose(object sender, EventArgs e)
        {
            Cancel();
        }

		public override void SetContentView (int layoutResID)
		{
			base.SetContentView (layoutResID);
		}

        public override void SetUser(User aUser)
        {
            base.SetUser(aUser);
            mProfileUser = aUser;

            // Single-line JSON that is pasted in as the object literal. For example, {"Id":7}
            // produces "mUser.initialize({"Id":7})".
            string userJson = aUser.ToJson().ToString(Newtonsoft.Json.Formatting.None);

            // Create custom header
            string headerJS = "var mUser = new User(); mUser.initialize(" + userJson + ")";
            // The scripts are listed as CustomProfilePanel.js, then moment.min.js, alongside one
            // stylesheet.
            string headerSrc = new Custom_WebHelper(new string[] { "CustomProfilePanel.js", "moment.min.js" }, new string[] { "CustomProfilePanel.css" }, headerJS, "", "").GetHTML();
            SetUpWebview(Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW), headerSrc, "rad");
        }

        protected override void ViewStringUrl(string aUrl, NameValueCollection aParams)
        {
            // After the base has handled the link, the profile panel closes.
            base.ViewStringUrl(aUrl, aParams);

            Cancel();
        }

        protected override void NavigateToInternalUrl(string aUrl)
        {
            base.NavigateToInternalUrl(aUrl);

            Cancel();
        }
        public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
        {
            // The base handler is not called here, so actions not listed below are ignored.
            switch (aAction)
            {
                case "profile":

                    // Closes this panel and slides it down, then gets a CustomMyAccountPanelHtml
                    // by name. Setting its layout starts that panel's header fetch, and its view
                    // is then shown sliding up.
                    Cancel();
                    BrateLin.ProjectMainActivity.PINSTANCE.HidePanel(FindViewById<View>(Resource.Id.myPanel), BrateLin.ProjectMainActivity.PINSTANCE.slideDown);
                    ViewActivityHolder holder = AndroidTools.GetActivityFromString("CustomMyAccountPanelHtml", typeof(CustomMyAccountPanelHtml));
                    ((CustomMyAccountPanelHtml)holder.Activity).SetContentView(Resource.Layout.myAccountPanel);
                    BrateLin.ProjectMainActivity.PINSTANCE.ShowMessage(holder.View, BrateLin.ProjectMainActivity.PINSTANCE.slideUp);
                    break;
                case "message":
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle("Send Message");

                    // A three-line, scrollable, top-aligned input; it is read only when Send is
                    // tapped.
                    EditText userInput = new EditText(this);
                    userInput.SetLines(3);
                    userInput.VerticalScrollBarEnabled = true;
                    userInput.SetSingleLine(false);
                    userInput.Gravity = GravityFlags.Top;
                    builder.SetView(userInput);

                    builder.SetNegativeButton("Cancel", (zsender, args) => { });
                    builder.SetPositiveButton("Send", (zsender, args) => {

                        var cMessage = userInput.Text;
                        // The text is sent even if it is empty.
                        SendMessage_Confirm(cMessage);

                    });
                    builder.Create().Show();
                    break;
                case "report":

                    AlertDialog.Builder builder2 = new AlertDialog.Builder(this);
                    builder2.SetTitle("Report User");
                    builder2.SetMessage("Are you sure you want to flag this user?");
                    builder2.SetNegativeButton("Cancel", (zsender, args) => { });
                    builder2.SetPositiveButton("Yes", (zsender, args) => {

                        // Reports the user only after the Yes button confirms the dialog.
                        ReportUser_Confirm();

                    });
                    builder2.Create().Show();

                    break;
                case "hide":
                // Both actions close the panel the same way.
                case "close":
                    Cancel();
                    break;
            }
        }

        protected void SendMessage_Cancel()
        {
        }

        protected void SendMessage_Confirm(string aMessage)
        {
            CydeRio_Tracker.TrackEvent("Profile", "Sent Message", "Message");
            CydeRio_App.INSTANCE.ShowLoadingPanel("Sending...");
            // Failures go to the app-wide OnError handler; success shows "Sent!" briefly.
            CydeRio_Services.INSTANCE.MessageUser(mProfileUser.Id, aMessage, OnMessage_OnComplete, CydeRio_App.INSTANCE.OnError);
        }

        protected void OnMessage_OnComplete(string aReason)
        {
            // Shows "Sent!" and hides the loading panel after 1000.
            CydeRio_App.INSTANCE.ChangeAndHideLoadingPanel("Sent!", 1000);
            SendMessage_Cancel();
        }

        protected void ReportUser_Confirm()
        {
            CydeRio_Tracker.TrackEvent("Profile", "Reported", "Reported");
            CydeRio_App.INSTANCE.ShowLoadingPanel("Reporting");
            // The two zero arguments are passed exactly as they stand. Errors go to the app-wide
            // OnError handler.
            CydeRio_Services.INSTANCE.ReportUser(mProfileUser.Id, 0, 0, OnReport_OnComplete, CydeRio_App.INSTANCE.OnError);
        }

        protected void OnReport_OnComplete(string aReason)
        {
            CydeRio_App.INSTANCE.ChangeAndHideLoadingPanel("Reported!", 1000);
        }

        public override void SetReportButton(bool aBool)
        {
            base.SetReportButton(aBool);
        }
    }
}
