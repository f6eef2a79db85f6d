// Stand-in for Android.Webkit: the WebView records what it loads and every script evaluated (no JavaScript runs) and reports loads to its client; the device delivers a page's navigations to the client.
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class PageLoad
	{
		public string Url { get; set; }
		public string BaseUrl { get; set; }
		public string Data { get; set; }
		public string MimeType { get; set; }
	}

	public class WebView : View
	{
		public WebView (Context context) : base (context) { }
		public WebView (Context context, IAttributeSet attrs) : base (context) { }

		public WebSettings Settings { get; } = new WebSettings ();
		public WebViewClient WebViewClient { get; private set; }
		public string Url { get; private set; }
		public List<PageLoad> Loads { get; } = new List<PageLoad> ();
		public List<string> Scripts { get; } = new List<string> ();

		public void SetWebViewClient (WebViewClient client) => WebViewClient = client;
		public void ResumeTimers () { }

		public void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl) =>
			Load (new PageLoad { Url = baseUrl ?? "about:blank", BaseUrl = baseUrl, Data = data, MimeType = mimeType });

		// The data is a data URL's: a '#' in it starts the fragment, which is not shown.
		public void LoadData (string data, string mimeType, string encoding) =>
			Load (new PageLoad { Url = "data:" + mimeType, Data = data.Split ('#') [0], MimeType = mimeType });

		public void LoadUrl (string url)
		{
			if (url.StartsWith ("javascript:"))
				lock (Scripts) Scripts.Add (url.Substring ("javascript:".Length));
			else
				Load (new PageLoad { Url = url });
		}

		void Load (PageLoad load)
		{
			lock (Loads) Loads.Add (load);
			Url = load.Url;
			Device.Post (() => WebViewClient?.OnPageFinished (this, load.Url));
		}

		// A page navigating: the client may take it; otherwise the view loads it (or, without a client, the browser opens it).
		internal void Navigate (string url)
		{
			if (WebViewClient == null)
				Device.ExternalIntents.Add (new Intent (Intent.ActionView, Android.Net.Uri.Parse (url)));
			else if (!WebViewClient.ShouldOverrideUrlLoading (this, new WebResourceRequest (Android.Net.Uri.Parse (url))))
				LoadUrl (url);
		}
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading (WebView view, string url) => false;
		public virtual bool ShouldOverrideUrlLoading (WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading (view, request.Url.ToString ());
		public virtual void OnPageFinished (WebView view, string url) { }
	}

	public interface IWebResourceRequest : Android.Runtime.IJavaObject
	{
		Android.Net.Uri Url { get; }
	}

	class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
	{
		public WebResourceRequest (Android.Net.Uri url) { Url = url; }
		public Android.Net.Uri Url { get; }
	}
}
