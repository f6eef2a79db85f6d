/*
 * SetOptions configures the panel in order. It keeps the script and style files, prefixes the
 * page's global script with the bucket and tag lists as JSON, fetches the sort options and titles
 * the section with the first bucket. It then builds the page and loads it into the tagged web view
 * through RunOnUIThread. Pull and push refreshes both call window.refresh() on the page, and the
 * push subscription ends in OnDestroy.
 */
using System;
using System.Collections.Generic;
using Android.Webkit;
using BrateLin;
using CydeRio.Core;
using Newtonsoft.Json;

namespace CydeRio.UI.CoreV5
{
	// A list of contents (route /3/): the page lists the contents of mBuckets/mTags, the panel gives it the sort
	// options and refreshes it on pull and on a push.
	public class ContentListWebviewPanel : BaseActivity, IContentListPanel
	{
		protected string[] mJavascriptFiles;
		protected string[] mCssFiles;
		protected string mPreGlobalScript;
		protected List<SortType> mSortOptions;
		protected SortType mSortOption;

		public virtual void SetOptions(string[] aJavascriptFiles, string[] aCssFiles, string aPreGlobalScript, List<string> aBuckets, List<string> aTags, string aCacheKey, bool aRefreshOnPull, bool aRefreshOnPush, bool aShowSearch)
		{
			mJavascriptFiles = aJavascriptFiles;
			mCssFiles = aCssFiles;
			// aPreGlobalScript is prepended as is, so it must end its own last statement. aBuckets
			// ["news"] and an empty aTags add var mBuckets = ["news"]; var mTags = [];.
			mPreGlobalScript = aPreGlobalScript + "var mBuckets = " + JsonConvert.SerializeObject(aBuckets) + "; var mTags = " + JsonConvert.SerializeObject(aTags) + ";";
			mSortOptions = CydeRio_App.INSTANCE.hud.GetSortListDelegate(aBuckets, aTags);

			// aBuckets must hold at least one entry.
			CydeRio_App.INSTANCE.hud.SetSection(aBuckets[0]);
			CydeRio_Tools.RunOnUIThread(() => {
				SetUpWebview(Utils.CastedViewWithTag<WebView>(this, WEBVIEW), GetHtmlFromWebHelper(), CydeRio_App.INSTANCE.lastFullUrl);
				if (aRefreshOnPull)
				{
					AddRefresh();
				}
			});

			if (aRefreshOnPush)
			{
				// Unsubscribing first keeps a single handler if SetOptions runs twice.
				CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
				CydeRio_App.INSTANCE.onRecievedNotification += GotNotification;
			}
		}

		protected override void OnDestroy()
		{
			CydeRio_App.INSTANCE.onRecievedNotification -= GotNotification;
			base.OnDestroy();
		}

		protected virtual string GetHtmlFromWebHelper()
		{
			return new CydeRio_WebHelper(mJavascriptFiles, mCssFiles, mPreGlobalScript).GetHTML();
		}

		public void SendSortTypesToWebview()
		{
			SendSortTypes(mSortOptions);
		}

		// The page marks the option and sorts itself.
		protected virtual void OnOptionSelected(SortType aSortType)
		{
			mSortOption = aSortType;
		}

		protected virtual void GotNotification(string aUrl)
		{
			// The pushed URL is ignored: any notification reloads the whole list.
			CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
		}

		public override void Refresh(object sender, EventArgs e)
		{
			base.Refresh(sender, e);
			CydeRio_Tools.EvaluateJavascript("window.refresh();", mWebView);
		}
	}
}
