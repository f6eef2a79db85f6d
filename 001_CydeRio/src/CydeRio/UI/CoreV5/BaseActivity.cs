/*
 * SetUpWebview enables JavaScript, installs BaseWebViewClient and loads the HTML against a base
 * URL. The client stops navigations to the app's scheme, splits off their query and passes both to
 * EmbeddableMessageReceived. It also reports finished page loads to OnWebviewLoadCompleted. By
 * default only navigate_to_url is handled: web links go to the browser, and anything else goes to
 * the app's router.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using Android.App;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Webkit;
using BrateLin;
using CydeRio.Core;
using Newtonsoft.Json.Linq;

namespace CydeRio.UI.CoreV5
{
	// A panel showing a page in a web view: the page talks back by navigating to cyderio://MESSAGE?key=value.
	public class BaseActivity : Activity
	{
		/// <summary>
		/// The view tag under which subclasses find their web view.
		/// </summary>
		public const int WEBVIEW = 999;

		protected WebView mWebView;
		protected WebView mPageWebView;
		protected SwipeRefreshLayout mRefreshLayout;

		// Back is the hud's (popups, menu).
		public override void OnBackPressed()
		{
			Parent.OnBackPressed();
		}

		public void SetUpWebview(WebView aWebView, string aHtml, string aBaseUrl)
		{
			mWebView = aWebView;
			aWebView.Settings.JavaScriptEnabled = true;
			aWebView.SetWebViewClient(new BaseWebViewClient(this));
			aWebView.LoadDataWithBaseURL(aBaseUrl, aHtml, "text/html", "UTF-8", null);
		}

		protected virtual void OnWebviewLoadCompleted()
		{
		}

		// aMessage is the whole cyderio:// url, aParams its query.
		protected virtual void EmbeddableMessageReceived(string aMessage, NameValueCollection aParams)
		{
			if (aMessage.Contains("://navigate_to_url"))
			{
				ViewStringUrl(aParams["url"], aParams);
			}
		}

		// Web links open in the browser, app routes in the app.
		protected virtual void ViewStringUrl(string aUrl, NameValueCollection aParams)
		{
			if (aUrl.StartsWith("http"))
			{
				Intent lIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(aUrl));
				// NewTask is set because the intent starts from BaseContext rather than from the
				// activity, and Android requires the flag there.
				lIntent.AddFlags(ActivityFlags.NewTask);
				BaseContext.StartActivity(lIntent);
			}
			else
			{
				NavigateToInternalUrl(aUrl);
			}
		}

		protected virtual void NavigateToInternalUrl(string aUrl)
		{
			CydeRio_App.INSTANCE.NavigateToUrl(aUrl);
		}

		protected void SendSortTypes(List<SortType> aSortTypes)
		{
			// Each entry carries its position in aSortTypes as index, not SortType.Value, so two
			// options give [{"name":…,"index":0},{"name":…,"index":1}].
			JArray lTypes = new JArray(aSortTypes.Select((SortType aType, int aIndex) => new JObject { { "name", aType.Name }, { "index", aIndex } }));
			CydeRio_Tools.EvaluateJavascript("setSortTypes(" + lTypes.ToString(Newtonsoft.Json.Formatting.None) + ");", mWebView);
		}

		protected void AddRefresh()
		{
			mRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefresh);
			// Removing before adding keeps a single subscription when AddRefresh runs again on the
			// same layout.
			mRefreshLayout.Refresh -= Refresh;
			mRefreshLayout.Refresh += Refresh;
		}

		public virtual void Refresh(object sender, EventArgs e)
		{
			mRefreshLayout.Refreshing = false;
		}

		protected class BaseWebViewClient : WebViewClient
		{
			protected BaseActivity mActivity;

			public BaseWebViewClient(BaseActivity aActivity)
			{
				mActivity = aActivity;
			}

			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				// Other URLs return false, so the web view loads them itself.
				if (!url.StartsWith("cyderio://"))
				{
					return false;
				}

				int lQuery = url.IndexOf('?');
				// ParseQueryString decodes the text after the first '?'. A message ending in
				// ://navigate_to_url?url=%2F2%2F12 gives url = /2/12, and without a '?' the
				// collection is empty. Returning true keeps the web view from loading the message
				// URL.
				mActivity.EmbeddableMessageReceived(url, HttpUtility.ParseQueryString(lQuery < 0 ? "" : url.Substring(lQuery + 1)));
				return true;
			}

			public override void OnPageFinished(WebView view, string url)
			{
				base.OnPageFinished(view, url);
				mActivity.OnWebviewLoadCompleted();
			}
		}
	}
}
