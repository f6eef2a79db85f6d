/*
 * A base webview activity that the app's custom, featured and user panels extend. It finds the
 * webview once the layout is set and hides the loading bar when the page finishes. Its own loading
 * steps are left empty for subclasses to fill in. When a server response arrives, the page is
 * built on the UI thread. Embeddable messages containing "button_action" are routed to navigation
 * or to sharing, and sharing also records the share action for logged-in users.
 */
using System;
using Android.App;
using BrateLin;
using CydeRio.Core;
using Android.OS;
using Android.Graphics;
using System.Collections.Specialized;
using Android.Webkit;
using Newtonsoft.Json.Linq;
using Android.Content;
using Java.Util;
using BrateLin.Activities;
using Android.Support.V4.App;
using Android.Widget;

namespace CydeRio.UI.CoreV5
{
	[Activity(Label = "")]
	public class CustomWebviewPanel : BaseActivity, ICustomPanel, IFeaturedPanel, IViewUserPanel
	{
		public static bool REFRESH_ON_ROTATE = true;
		protected Ad mAd;
		protected int mSharingContentId;
		protected SwipeableWebView mFeaturedWebView;

		public event OnUserInput_SelectAd onViewAd;
		public event OnUserInput_MessageUser onEmailUser;
		public event OnUserInput_Emtpy onCancel;
		public event OnUserInput_SelectInt onReportUser;

		/// <summary>
		/// The tagged webview exists only after base.SetContentView inflates the layout, so the
		/// lookup must come after it.
		/// </summary>
		public override void SetContentView(int layoutResID)
		{
			base.SetContentView(layoutResID);

			mFeaturedWebView = Utils.CastedViewWithTag<SwipeableWebView>(this, WEBVIEW);
			mFeaturedWebView.SetBackgroundColor(Color.Transparent);
		}

		protected override void OnWebviewLoadCompleted()
		{
			base.OnWebviewLoadCompleted();

			// The progress bar is optional; layouts without a view tagged 888 are skipped.
			ProgressBar loadingBar = Utils.CastedViewWithTag<ProgressBar>(this, 888);
			if(loadingBar != null)
				loadingBar.Visibility = Android.Views.ViewStates.Invisible;
		}

		public virtual void LoadFeatured()
		{
		}

		public virtual void LoadCustom(string aOpt1, string aOpt2, NameValueCollection aParams)
		{
		}

		/// <summary>
		/// On success the loading panel is hidden and BuildPage runs on the UI thread. On failure
		/// the loading panel text changes and it is hidden with a delay of 1000.
		/// </summary>
		protected virtual void OnCustomLoaded(JToken response)
		{
			if ((string)response["success"] == "true")
			{
				CydeRio_App.INSTANCE.HideLoadingPanel();

				CydeRio_Tools.RunOnUIThread(() => {
					BuildPage(response);
				});
			}
			else
			{
				CydeRio_App.INSTANCE.ChangeLoadingPanel("No Network Connection");
				CydeRio_App.INSTANCE.HideLoadingPanel(1000);
			}
		}

		protected virtual void BuildPage(JToken response)
		{
		}

		protected override void EmbeddableMessageReceived(string aMessage, NameValueCollection aParams)
		{
			base.EmbeddableMessageReceived(aMessage, aParams);

			// Any message containing "button_action" is dispatched. Its "action" and "id"
			// parameters are passed on along with the full parameter set.
			if (aMessage.Contains("button_action"))
			{
				string action = aParams["action"];
				string id = aParams["id"];

				ButtonActionReceived(action, id, aParams);
			}
		}

		/// <summary>
		/// "close_messagepanel" and any unknown action do nothing here; subclasses can override to
		/// handle more.
		/// </summary>
		public virtual void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
		{
			switch (aAction)
			{
				case "close_messagepanel":
					break;
				case "navigate_to_url":
					ViewStringUrl(aParams["url"], aParams);
					break;
				case "content_share":
					ShareContent(aParams["url"],aParams["id"], aParams["title"], aParams["desc"]);
					break;
			}
		}

		protected virtual void ShareContent(string aUrl, string aId, string aTitle, string aDesc)
		{
			// Convert.ToInt32 gives 0 for a null id and throws on text that is not a number.
			mSharingContentId = Convert.ToInt32(aId);

			if (CydeRio_App.INSTANCE.currentUser.IsLoggedIn())
			{
				// Recorded only for logged-in users; both callbacks are empty, so the result is
				// ignored and the share goes ahead either way.
				CydeRio_Services.INSTANCE.CompleteAction(
					Custom_App.ACTION_SHARE,
					mSharingContentId,
					(string aStatus) => {},
					(string aError) => {}
				);
			}

			Android.Content.Intent shareContentIntent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
			shareContentIntent.SetType("text/plain");
			shareContentIntent.PutExtra(Android.Content.Intent.ExtraSubject, aTitle);
			shareContentIntent.PutExtra(Android.Content.Intent.ExtraText, aDesc + " " + aUrl);
			shareContentIntent.AddFlags(Android.Content.ActivityFlags.ClearWhenTaskReset);
			StartActivityForResult(shareContentIntent, 0);
		}

		public virtual void OnReturnToApp()
		{			
		}

		public virtual void SetUser(User aUser)
		{
		}

		public virtual void SetReportButton(bool aBool)
		{

		}

		public virtual void Cancel(){
			if (onCancel != null) {
				onCancel ();
			}
		}

	}
}
