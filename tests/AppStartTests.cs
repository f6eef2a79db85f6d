using System;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Webkit;
using Android.Widget;
using BrateLin;
using Xunit;

namespace Tests
{
	[Collection ("Push")]
	public class AppStartTests
	{
		// Launched on the device against the server stand-in: the home content's page, the bottom bar, the side menu.
		[Fact]
		public void StartsOnTheHomePage ()
		{
			using var server = Server.ApiServer.Start ();
			Environment.SetEnvironmentVariable ("DEVICE_HOSTS", "www.app-portal.example=127.0.0.1:" + server.Port);
			Device.Boot (typeof (ProjectMainActivity).Assembly, Path.Combine (Path.GetTempPath (), "app-start-" + Guid.NewGuid ().ToString ("N")));
			Device.Launch ();

			Assert.True (Device.Pump (() => (Device.Find ("999") as WebView)?.Loads.Any (l => l.Data.Contains ("\"content_id\": 100,")) == true));
			Assert.Equal ("Home", ((TextView) Device.Find ("tvToolbar")).Text);
			Assert.Equal ("@drawable/nav_home", ((ImageView) Device.Find ("11")).Image);
			Assert.Null (Device.Find ("linearLayoutMenuLogin"));
			Device.Tap ("menuButton");
			Assert.NotNull (Device.Find ("linearLayoutMenuLogin"));
			Assert.Empty (Device.Errors);
		}
	}
}
