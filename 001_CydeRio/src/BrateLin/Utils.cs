using Android.App;
using Android.Views;

namespace BrateLin
{
	public static class Utils
	{
		// Layout tags are text ("999"); null when no view carries the tag.
		public static T CastedViewWithTag<T>(Activity aActivity, int aTag) where T : View
		{
			return CastedViewWithTag<T>(aActivity.Window.DecorView, aTag);
		}

		public static T CastedViewWithTag<T>(View aView, int aTag) where T : View
		{
			return aView.FindViewWithTag(aTag.ToString()) as T;
		}
	}
}
