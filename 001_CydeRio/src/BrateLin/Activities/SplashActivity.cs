/*
 * Launcher entry that immediately starts ProjectMainActivity; NoHistory drops it from the back
 * stack, so Back never returns here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using BrateLin.Activities;

namespace BrateLin.Activities
{
	[Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
	[IntentFilter(new[] {Intent.ActionMain , Intent.CategoryLauncher })]
	public class SplashActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			StartActivity(typeof(ProjectMainActivity));
		}
	}
}
