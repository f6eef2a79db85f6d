using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Views;
using Android.Widget;
using BrateLin;
using CydeRio.Core;

namespace CydeRio.UI.CoreV5
{
	// A content's page with its comments; the page loads the comments, the panel gives it their sort options.
	public class ContentPanelHtmlComments : BaseActivity, IContentPanel
	{
		protected Content mContent;
		protected int mParentThreadId;

		public override void SetContentView(int layoutResID)
		{
			base.SetContentView(layoutResID);
			PrepareControls();
		}

		protected virtual void PrepareControls()
		{
		}

		public virtual void SetOptions(int aLink, int aParentThreadId, int aFilter, bool aShowComments)
		{
			mParentThreadId = aParentThreadId;
		}

		public void SetContent(Content aContent)
		{
			mContent = aContent;
			CydeRio_Tools.RunOnUIThread(() => {
				SetupUI();
			});
		}

		protected virtual void SetupUI()
		{
		}

		public virtual List<SortType> CreateSortTypes()
		{
			return new List<SortType>();
		}

		protected override void OnWebviewLoadCompleted()
		{
			base.OnWebviewLoadCompleted();
			SendSortTypes(CreateSortTypes());

			// The page has loaded: the loading dots (tag 888) go, where the layout has them.
			var lDotProgressView = Utils.CastedViewWithTag<ProgressBar>(this, 888);
			if (lDotProgressView != null)
			{
				lDotProgressView.Visibility = ViewStates.Invisible;
			}

			// A conversation page shows the replies of one comment.
			if (mParentThreadId > 0)
			{
				CydeRio_Tools.EvaluateJavascript("setThreadParent(" + mParentThreadId + ");", mWebView);
			}
		}

		protected override void EmbeddableMessageReceived(string aMessage, NameValueCollection aParams)
		{
			base.EmbeddableMessageReceived(aMessage, aParams);

			if (aMessage.Contains("://button_action"))
			{
				ButtonActionReceived(aParams["action"], aParams["id"], aParams);
			}
			else if (aMessage.Contains("://login") && !CydeRio_App.INSTANCE.currentUser.IsLoggedIn())
			{
				// After login the page gets the user and is re-embedded, as on the content page.
				CydeRio_App.INSTANCE.RequireLogin(() => {
					CydeRio_Tools.EvaluateJavascript("setAppUser(" + CydeRio_App.INSTANCE.currentUser.ToJson().ToString(Newtonsoft.Json.Formatting.None) + ");  reembed();", mWebView);
				});
			}
		}

		public virtual void ButtonActionReceived(string aAction, string aId, NameValueCollection aParams)
		{
			switch (aAction)
			{
				case "navigate_to_url":
					ViewStringUrl(aParams["url"], aParams);
					break;
				case "content_share":
					ShareContent(aParams["url"], Convert.ToInt32(aId), aParams["title"], aParams["desc"]);
					break;
			}
		}

		// The share is recorded for a logged-in user, then the system's share sheet opens.
		protected virtual void ShareContent(string aUrl, int aContentId, string aTitle, string aDesc)
		{
			if (CydeRio_App.INSTANCE.currentUser.IsLoggedIn())
			{
				CydeRio_Services.INSTANCE.CompleteAction(Custom_App.ACTION_SHARE, aContentId, (string aStatus) => { }, (string aError) => { });
			}

			Intent lIntent = new Intent(Intent.ActionSend);
			lIntent.SetType("text/plain");
			lIntent.PutExtra(Intent.ExtraSubject, aTitle);
			lIntent.PutExtra(Intent.ExtraText, aDesc + " " + aUrl);
			StartActivity(lIntent);
		}

		protected virtual void OnCommentAdded(CHThread aThread)
		{
		}

		protected virtual void onEditContentPressed(int aContentId, NameValueCollection aCollection)
		{
		}

		protected virtual void onDeleteContentPressed(int aContentId)
		{
			CydeRio_App.INSTANCE.ShowLoadingPanel("Deleting");
			CydeRio_Services.INSTANCE.DeleteContent(aContentId, DeletePost_Success, CydeRio_App.INSTANCE.OnError);
		}

		protected virtual void DeletePost_Success(string aReason)
		{
			CydeRio_App.INSTANCE.ChangeAndHideLoadingPanel(aReason, 1500);
		}
	}
}
