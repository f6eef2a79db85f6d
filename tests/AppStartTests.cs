// Job: start -- splash, then the main screen with the home page, the bottom bar and the side menu.
using System.Linq;
using Android.Host;
using Android.Webkit;
using Android.Widget;
using Xunit;

namespace Tests
{
	public class AppStartTests : AppTest
	{
		[Fact]
		public void StartsOnTheHomePage ()
		{
			Launch ();

			Assert.True (Wait (() => Find<WebView> ("999")?.Loads.Any (l => l.Data.Contains ("\"content_id\": 100,")) == true));
			Assert.Equal ("Home", Find<TextView> ("tvToolbar").Text);
			Assert.Equal ("@drawable/nav_home", Find<ImageView> ("11").Image);
			Assert.Null (Find<LinearLayout> ("linearLayoutMenuLogin"));
			Run ("tap menuButton");
			Assert.NotNull (Find<LinearLayout> ("linearLayoutMenuLogin"));
			Assert.Empty (Device.Errors);
		}
	}
}
