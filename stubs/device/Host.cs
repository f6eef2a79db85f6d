// Stands in for the phone: starts the API server stand-in, boots the device stand-in with the app, starts the
// MainLauncher activity as Android does, and runs one command a line, printing the screen after each.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Views;
using D = Android.Host.Device;

namespace DeviceHost
{
	public class Host : IDisposable
	{
		public Server.ApiServer Server { get; }

		public Host (string dataDir = null)
		{
			Server = global::Server.ApiServer.Start ();
			Environment.SetEnvironmentVariable ("DEVICE_HOSTS", "www.app-portal.example=127.0.0.1:" + Server.Port);
			D.Boot (typeof (BrateLin.ProjectMainActivity).Assembly, dataDir ?? Path.Combine (Path.GetTempPath (), "cyderio-device-" + Guid.NewGuid ().ToString ("N")));
		}

		// A link given at start-up is the launch intent, as when a ministry link opens the app.
		public void Launch (string url = null)
		{
			if (url == null)
				D.Launch ();
			else
				D.Open (url);
		}

		public string Run (string line)
		{
			var parts = line.Trim ().Split (' ', 2);
			var arg = parts.Length > 1 ? parts [1].Trim () : "";
			bool done = true;
			int intents = D.ExternalIntents.Count;
			try {
			switch (parts [0]) {
			case "open": D.Open (arg); break;
			case "tap": done = D.Tap (arg); break;
			case "type":
				var nameText = arg.Split (' ', 2);
				D.Type (nameText [0], nameText.Length > 1 ? nameText [1] : "");
				break;
			case "page": done = D.Page (arg); break;
			case "pull": done = D.Pull (arg); break;
			case "launch": D.Launch (); break;
			case "dialog": done = D.PickDialog (arg); break;
			case "back": D.Back (); break;
			case "camera": D.NextCameraFile = arg; break;
			case "gallery": D.NextGalleryFile = arg; break;
			case "clock": D.Advance (ParseDuration (arg)); break;
			case "broadcast": D.SendBroadcast (arg); break;
			case "media":
				var key = Enum.Parse<Keycode> (arg.StartsWith ("Media", StringComparison.OrdinalIgnoreCase) || arg.Equals ("Headsethook", StringComparison.OrdinalIgnoreCase) ? arg : "Media" + arg, true);
				D.SendBroadcast (new Intent (Intent.ActionMediaButton).PutExtra (Intent.ExtraKeyEvent, new KeyEvent (KeyEventActions.Down, key)));
				break;
			case "push": SolnetraSdk.PushManager.Deliver (arg); break;
			case "focus": D.ChangeAudioFocus (Enum.Parse<Android.Media.AudioFocus> (arg, true)); break;
			case "screen": case "": break;
			default: return "unknown command: " + parts [0];
			}
			} catch (Exception e) when (e is ArgumentException || e is FormatException) {
				return e.Message;
			}
			D.Pump ();
			var screen = (done ? "" : "(nothing to " + parts [0] + ": " + arg + ")\n") + D.Screen ();
			// The intents the app started for other apps (the browser, the share sheet) since the last command.
			foreach (var i in D.ExternalIntents.Skip (intents).ToList ())
				screen += "intent: " + i.Action + (i.Data != null ? " " + i.Data : "") + (i.Type != null ? " " + i.Type + " \"" + i.GetStringExtra (Intent.ExtraSubject) + "\" \"" + i.GetStringExtra (Intent.ExtraText) + "\"" : "") + "\n";
			return screen;
		}

		// "+90s", "+15m", "+2h", "+1d" or a TimeSpan ("+01:30:00").
		static TimeSpan ParseDuration (string s)
		{
			s = s.TrimStart ('+');
			var n = s.Length > 1 ? s.Substring (0, s.Length - 1) : s;
			switch (s [s.Length - 1]) {
			case 's': return TimeSpan.FromSeconds (double.Parse (n));
			case 'm': return TimeSpan.FromMinutes (double.Parse (n));
			case 'h': return TimeSpan.FromHours (double.Parse (n));
			case 'd': return TimeSpan.FromDays (double.Parse (n));
			default: return TimeSpan.Parse (s);
			}
		}

		public void Dispose () => Server.Stop ();

		// dotnet run --project stubs/device [-- LINK]; DEVICE_DATA keeps the device's data (preferences) between runs.
		static void Main (string [] args)
		{
			using var host = new Host (Environment.GetEnvironmentVariable ("DEVICE_DATA") ?? Path.Combine (AppContext.BaseDirectory, "device-data"));
			host.Launch (args.Length > 0 ? args [0] : null);
			Console.WriteLine (D.Screen ());
			string line;
			while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
				Console.WriteLine ("> " + line);
				Console.WriteLine (host.Run (line));
			}
		}
	}
}
