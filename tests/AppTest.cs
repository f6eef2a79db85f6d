// Shared setup of the app's job tests: the device host (server stand-in + device stand-in + app) driven as a user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.Host;
using Android.Views;
using Android.Webkit;
using DeviceHost;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	public abstract class AppTest : IDisposable
	{
		protected readonly Host Host = new Host ();
		protected Server.ApiServer Server => Host.Server;

		// Starts the app (optionally from a ministry link) and waits until its start-up has settled.
		protected void Launch (string link = null)
		{
			Host.Launch (link);
			Device.Pump ();
		}

		// Starts the app and waits for its home page (the home content, 100), as a user would before going on.
		protected void LaunchHome ()
		{
			Launch ();
			Assert.True (Wait (() => Find<WebView> ("999")?.Loads.Any (l => l.Data.Contains ("\"content_id\": 100,")) == true));
		}

		protected string Run (string command) => Host.Run (command);
		protected T Find<T> (string name) where T : View => Device.Find (name) as T;
		protected bool Wait (Func<bool> until) => Device.Pump (until);

		// Logs in from the side menu's native login panel.
		protected void LogIn (string email = "anna@example.org", string password = "grace123")
		{
			Run ("tap menuButton");
			Run ("tap linearLayoutMenuLogin");
			Run ("type UserID " + email);
			Run ("type Password " + password);
			Run ("tap tv_login");
		}

		protected JObject Api (string endpoint, params string [] fields)
		{
			var form = new Dictionary<string, string> { ["app_id"] = "1", ["app_key"] = "YOUR_APP_KEY", ["user_id"] = "0", ["user_token"] = "" };
			for (int i = 0; i < fields.Length; i += 2)
				form [fields [i]] = fields [i + 1];
			using var http = new HttpClient ();
			var answer = http.PostAsync (Server.BaseUrl + "cyderio_api_v2/" + endpoint, new FormUrlEncodedContent (form)).Result;
			return JObject.Parse (answer.Content.ReadAsStringAsync ().Result);
		}

		public void Dispose () => Host.Dispose ();
	}
}
