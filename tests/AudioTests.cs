// A media content's audio_play, the mini player (layout_audioplayer) and the device's media keys / audio focus.
using System;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Media;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BrateLin;
using BrateLin.Services;
using Xunit;

namespace Tests
{
	public class AudioTests : AppTest, IDisposable
	{
		const string S3 = AudioPlayerService.S3_LOCATION;

		static AudioPlayerService Service => ProjectMainActivity.PINSTANCE.binder.GetPlayerService ();
		static MediaPlayer Player => Service.player;
		string Icon => Find<ImageView> ("loop_image_view").Image;
		string Elapsed => Find<TextView> ("current_time_text").Text;

		// The user opens a media content's page and presses its play button.
		void Play (int id)
		{
			Run ("page cyderio://button_action?action=navigate_to_url&url=/2/" + id);
			Run ("page cyderio://button_action?action=audio_play");
		}

		// Another app or a call takes the sound, or gives it back, as the device's focus command does.
		string Focus (AudioFocus change) => Run ("focus " + change);

		// The mini player polls on a timer that outlives the test's device: stopped here, so later tests are not slowed.
		public new void Dispose ()
		{
			Device.Run (() => ProjectMainActivity.PINSTANCE?.audioPlayerCell?.StopContent ());
			base.Dispose ();
		}

		[Fact]
		public void PlayShowsTheMiniPlayerAndPlaysTheContentsFile ()
		{
			Launch ("https://www.ministry.example/media/session/30");
			Run ("page cyderio://button_action?action=audio_play");

			Assert.Equal ("Fight For Your Marriage Episode 12", Find<TextView> ("title").Text);
			Assert.Equal ("http://s3-us-west-2.amazonaws.com/app-images/media/ffym12.jpg", Find<ImageView> ("artwork_image_view").Image);
			Assert.Equal ("@drawable/ic_action_pause", Icon);
			var first = Player;
			Assert.Equal (S3 + "ffym_episode_12.mp3", first.DataSource);
			Assert.True (first.IsPlaying);

			// Paused from the page and played again: the same content resumes where it was.
			Device.Advance (TimeSpan.FromSeconds (20));
			Run ("page cyderio://button_action?action=audio_pause");
			Assert.False (first.IsPlaying);
			Assert.Equal ("@drawable/ic_action_play", Icon);
			Run ("page cyderio://button_action?action=audio_play");
			Assert.Same (first, Player);
			Assert.True (first.IsPlaying);
			Assert.True (first.CurrentPosition >= 20000);

			// Another content stops the first, and the first's bar its poll; 31 is 60 days old, so its second file plays.
			var firstElapsed = Find<TextView> ("current_time_text");
			Assert.True (Wait (() => firstElapsed.Text.StartsWith ("00:2")));
			Play (31);
			Assert.False (first.IsPlaying);
			Assert.True (first.Released);
			Assert.Null (first.DataSource);
			Assert.Equal (S3 + "archive/pompano_sunday.mp3", Player.DataSource);
			Assert.True (Player.IsPlaying && Player.CurrentPosition < 20000);
			Assert.Equal ("Rejoice Pompano Sunday Service", Find<TextView> ("title").Text);
			foreach (var minute in new [] { "01:", "02:", "03:" }) {
				Device.Advance (TimeSpan.FromMinutes (1));
				Assert.True (Wait (() => Elapsed?.StartsWith (minute) == true));
			}
			Assert.StartsWith ("00:", firstElapsed.Text);
			Assert.Empty (Device.Errors);
		}

		// StringOption2 only for content older than 45 days, and only when set; a full URL is played as it is.
		[Theory]
		[InlineData (44, "new.mp3", "old.mp3", S3 + "new.mp3")]
		[InlineData (46, "new.mp3", "old.mp3", S3 + "old.mp3")]
		[InlineData (60, "new.mp3", "", S3 + "new.mp3")]
		[InlineData (60, "https://cdn.example/new.mp3", null, "https://cdn.example/new.mp3")]
		public void TheFileDependsOnTheContentsAge (int days, string option1, string option2, string file)
		{
			var c = Server.Contents.Single (x => x.Id == 30);
			c.Date = DateTime.Now.AddDays (-days).ToString ("yyyy-MM-dd HH:mm:ss");
			c.Option1 = option1;
			c.Option2 = option2;
			Launch ();
			Play (30);

			Assert.Equal (file, Player.DataSource);
			Assert.True (Player.IsPlaying);
		}

		[Fact]
		public void MiniPlayerFollowsSeeksTogglesOpensAndCloses ()
		{
			Launch ();
			Play (30);
			var p = Player;

			Device.Advance (TimeSpan.FromSeconds (65));
			Assert.True (Wait (() => Elapsed?.StartsWith ("01:0") == true));
			Assert.InRange (Find<LinearLayout> ("bar").LayoutParameters.Width, 234, 250); // 65 s of 300 s on the 1080 px bar

			// Paused: the icon turns to play, the position holds and a touch on the bar does not seek.
			Run ("tap loop_image_view");
			Assert.False (p.IsPlaying);
			Assert.Equal ("@drawable/ic_action_play", Icon);
			Device.Advance (TimeSpan.FromSeconds (30));
			Run ("tap bar_container");
			Assert.InRange (p.CurrentPosition, 65000, 70000);

			// Played again it resumes there; a touch on the bar (at x = 0) seeks to the start.
			Run ("tap loop_image_view");
			Assert.True (p.IsPlaying);
			Assert.Equal ("@drawable/ic_action_pause", Icon);
			Assert.True (p.CurrentPosition >= 65000);
			Run ("tap bar_container");
			Assert.True (p.CurrentPosition < 5000);
			Assert.True (Wait (() => Elapsed?.StartsWith ("00:0") == true));

			// A tap on the title opens the content's page from elsewhere.
			Run ("tap 10");
			Assert.Equal ("Home", Find<TextView> ("tvToolbar").Text);
			Run ("tap title");
			Assert.Equal ("Media", Find<TextView> ("tvToolbar").Text);
			Assert.Contains ("\"content_id\": 30,", Find<WebView> ("999").Loads.Last ().Data);

			// Close stops the player and slides the bar down (55 dp).
			Run ("tap close_player");
			Assert.Null (Service.player);
			Assert.False (p.IsPlaying);
			Assert.Equal (165f, Find<LinearLayout> ("audioPlayerRoot").TranslationY);
			Assert.Empty (Device.Errors);
		}

		// The end of the track and a file the player cannot open both go through Stop.
		[Theory]
		[InlineData ("ffym_episode_12.mp3", 301)]
		[InlineData ("episode 12.mp3", 0)]
		public void TheEndOrABadFileStopsThePlayer (string option1, int seconds)
		{
			Server.Contents.Single (x => x.Id == 30).Option1 = option1;
			Launch ();
			Play (30);
			Device.Advance (TimeSpan.FromSeconds (seconds));
			Device.Pump ();

			Assert.Null (Service.player);
			Assert.False (Service.paused);
			Assert.Empty (Device.Errors);
		}

		[Fact]
		public void MediaKeysAndAudioFocusReachThePlayer ()
		{
			Launch ();
			Play (30);
			var p = Player;

			Run ("media Pause");
			Assert.True (Service.paused && !p.IsPlaying);
			Run ("media Play");
			Assert.True (!Service.paused && p.IsPlaying);

			Assert.Contains (" playing at 0:00, volume 10%", Focus (AudioFocus.LossTransientCanDuck));
			Assert.True (p.IsPlaying);
			Assert.Equal (0.1f, p.Volume);
			Focus (AudioFocus.Gain);
			Assert.Equal (1f, p.Volume);
			Focus (AudioFocus.LossTransient);
			Assert.True (Service.paused && !p.IsPlaying);
			Focus (AudioFocus.Gain);
			Assert.True (!Service.paused && p.IsPlaying);
			Focus (AudioFocus.Loss);
			Assert.Null (Service.player);

			// After a stop the mini player's play starts the content again from the beginning.
			Run ("tap loop_image_view");
			Assert.NotSame (p, Player);
			Assert.True (Player.IsPlaying && Player.CurrentPosition < 5000);

			// Play and pause pressed before the stream has buffered: it stays paused until played.
			Run ("media Stop");
			Device.Run (() => { Key (Keycode.MediaPlay); Key (Keycode.MediaPause); });
			Device.Pump ();
			Assert.True (Service.paused && !Player.IsPlaying);
			Run ("media Play");
			Assert.True (Player.IsPlaying);
		}

		// A media key as the headset sends it, delivered without waiting for the app.
		static void Key (Keycode key, KeyEventActions action = KeyEventActions.Down) =>
			Device.SendBroadcast (new Intent (Intent.ActionMediaButton).PutExtra (Intent.ExtraKeyEvent, new KeyEvent (action, key)));

		// Key downs only; PlayPause, Next (like Previous and Headsethook) send Stop; other keys nothing.
		[Theory]
		[InlineData (Keycode.MediaStop, KeyEventActions.Down, false)]
		[InlineData (Keycode.MediaPause, KeyEventActions.Up, true)]
		[InlineData (Keycode.Enter, KeyEventActions.Down, true)]
		public void MediaKeysAsTheReceiverMapsThem (Keycode key, KeyEventActions action, bool playing)
		{
			Launch ();
			Play (30);
			Key (key, action);
			Device.Pump ();

			Assert.Equal (playing, Service.player?.IsPlaying == true);
			Assert.Equal (playing, Service.player != null);
		}
	}
}
