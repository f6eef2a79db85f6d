using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace BrateLin
{
	// The scroll view around the page area; SCROLLBLOCK stops it scrolling (the pages scroll themselves).
	public class MainActivityScrollView : ScrollView
	{
		public static bool SCROLLBLOCK;

		public MainActivityScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			return !SCROLLBLOCK && base.OnInterceptTouchEvent(ev);
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			return !SCROLLBLOCK && base.OnTouchEvent(e);
		}
	}
}
