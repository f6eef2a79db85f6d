using Android.App;
using Android.Views;

namespace BrateLin
{
	// A child activity of the hud, its view and the id it runs under.
	public class ViewActivityHolder
	{
		public View View;
		public Activity Activity;
		public string ClassName;

		public ViewActivityHolder(View aView, Activity aActivity, string aClassName)
		{
			View = aView;
			Activity = aActivity;
			ClassName = aClassName;
		}
	}
}
