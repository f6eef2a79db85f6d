using Android.Content;
using Android.Util;
using Android.Webkit;

namespace BrateLin
{
	// The web view the page layouts hold (tag 999).
	public class SwipeableWebView : WebView
	{
		public SwipeableWebView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
