/*
 * Plays one content item's audio as an Android service. PlayContent picks the MP3 location from
 * the content and calls Play. Play either resumes a paused player or builds a MediaPlayer, sets
 * its data source and prepares it asynchronously, taking audio focus and a Wi-Fi lock and
 * registering remote-control and media-session clients along the way. Pause, Stop and the player's
 * Prepared, Completion and Error handlers share the player, paused and isPrepared fields, and Stop
 * tears the player down so the next Play starts fresh. Play, pause and stop intents and
 * audio-focus changes all feed these same methods.
 */
using System;

using Android.App;

using Android.Content;
using Android.Media;

using Android.OS;
using Android.Util;
using Android.Support.V4.App;

using Android.Net.Wifi;
using Android.Net;

using CydeRio.Core;
using Java.Lang;
using MediaSession = Android.Media.Session.MediaSession;
using NotificationCompat = Android.Support.V4.App.NotificationCompat;
using Android.Media.Session;
using Android.Graphics;
using Android.Content.Res;

namespace BrateLin.Services
{
	[Service]
	[IntentFilter(new[] { ActionPlay,ActionPause,ActionStop, ActionStart })]
	public class AudioPlayerService : Service , AudioManager.IOnAudioFocusChangeListener
	{
		public const string ActionPlay = "com.cyderio.rejoice.action.PLAY";
		public const string ActionPause = "com.cyderio.rejoice.action.PAUSE";
		public const string ActionStop = "com.cyderio.rejoice.action.STOP";
		public const string ActionStart = "com.cyderio.rejoice.action.START";
		// Prefixed in PlayContent to file names that do not already start with "http".
		public const string S3_LOCATION = "http://s3-us-west-2.amazonaws.com/audio-content/";

		Content mContent;
		string Mp3;

		public MediaPlayer player;
		AudioManager audioManager;
		WifiManager wifiManager;
		WifiManager.WifiLock wifiLock = null;

		// Set by Pause and cleared by Play's resume path and by Stop; Play checks it first to
		// choose between resuming and a fresh start.
		public bool paused;
		// True only from the Prepared callback until the next Stop or IntializePlayer; a focus
		// regain checks it so an unprepared player is never started.
		public bool isPrepared = false;

		ComponentName remoteComponentName;
		RemoteControlClient remoteControlClient;
		MediaSession mediaSession;
  		Binder mBinder;
		const int NotificationId = 1;

		public override void OnCreate()
		{
			base.OnCreate();

			audioManager = (AudioManager)this.GetSystemService(Context.AudioService);
			wifiManager = (WifiManager)GetSystemService(WifiService);

			audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);


			remoteComponentName = new ComponentName(PackageName, new RemoteControlBroadcastReceiver().ComponentName);
		}

		// The clients are registered once, guarded by remoteControlClient being null, while the
		// transport flags are reapplied on every call. Any exception is written to the console and
		// swallowed.
		private void RegisterRemoteClient()
		{
			try
			{
				if (remoteControlClient == null)
				{
					audioManager.RegisterMediaButtonEventReceiver(remoteComponentName);

					Intent mediaButtonIntent = new Intent(Intent.ActionMediaButton);
					mediaButtonIntent.SetComponent(remoteComponentName);

					PendingIntent mediaPenndingIntent = PendingIntent.GetBroadcast(this, 0, mediaButtonIntent, 0);


					remoteControlClient = new RemoteControlClient(mediaPenndingIntent);
					audioManager.RegisterRemoteControlClient(remoteControlClient);


					mediaSession = new MediaSession(ProjectMainActivity.PINSTANCE, ProjectMainActivity.PINSTANCE.PackageName);

					Intent mediaButtonIntent2 = new Intent(ProjectMainActivity.PINSTANCE, typeof(RemoteControlBroadcastReceiver));
					PendingIntent mediaPenndingIntent2 = PendingIntent.GetBroadcast(this, 0, mediaButtonIntent2, PendingIntentFlags.UpdateCurrent);

					mediaSession.SetMediaButtonReceiver(mediaPenndingIntent2);
					mediaSession.Active = true;

					// The session advertises the play, pause and stop actions and reports the
					// Playing state from the moment it is first registered.
					PlaybackState playbackState = new PlaybackState.Builder()
							.SetActions(PlaybackState.ActionPlay |
										PlaybackState.ActionPause |
										PlaybackState.ActionStop)
							.SetState(PlaybackStateCode.Playing, 0, 1.0f, SystemClock.ElapsedRealtime())
							.Build();

					mediaSession.SetPlaybackState(playbackState);
				}

				remoteControlClient.SetTransportControlFlags(RemoteControlFlags.PlayPause | RemoteControlFlags.Play | RemoteControlFlags.Pause | RemoteControlFlags.Stop);

			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e);
			}
		}

		// Each bind creates a new AudioPlayerBinder wrapping this service and keeps it in mBinder.
		public override IBinder OnBind(Intent intent)
		{
			mBinder = new AudioPlayerBinder(this);
			return mBinder;
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			// A null intent arrives when the system restarts a sticky service; there is nothing to
			// do except stay sticky.
			if (intent == null) return StartCommandResult.Sticky;

			// ActionStart and any unknown action fall through with no effect.
			switch (intent.Action)
			{
				case ActionPlay:
					Play();
					break;
				case ActionPause:
					Pause();
					break;
					case ActionStop:
					Stop();
					break;
			}

			return StartCommandResult.Sticky;
		}

		void IntializePlayer()
		{
			isPrepared = false;

			player = new MediaPlayer();
			player.SetAudioStreamType(Stream.Music);
			player.SetWakeMode(ApplicationContext, WakeLockFlags.Partial);

			player.Prepared += (sender, args) => {				
				isPrepared = true;
				// A pause while buffering holds: Play resumes it.
				if (!paused)
				{
					player.Start();
				}
			};

			// Completion and errors both go through Stop, which resets, releases and drops the
			// player so the next Play builds a new one.
			player.Completion += (sender, args) => {
				Stop();
			};

			player.Error += (sender, args) => {
				System.Console.WriteLine("Error in playback resetting: " + args.What);
				Stop();//this will clean up and reset properly.
			};
		}

		// Switching to a different content Id stops the current player first; the same Id keeps
		// it, so Play can resume or return early.
		public void PlayContent(Content aContent)
		{
            if (mContent != null && mContent.Id != aContent.Id)
            {
				this.Stop();
            }
			mContent = aContent;

			DateTime publishingDate = DateTime.Parse(aContent.Date);
			TimeSpan diff = DateTime.Now - publishingDate;

			Mp3 = aContent.StringOption1;
			// Content published more than 45 days ago uses StringOption2 when it is non-empty. For
			// example, a 60-day-old item with StringOption2 "b.mp3" plays "b.mp3" prefixed with
			// S3_LOCATION.
			if (diff.Days > 45 && aContent.StringOption2 != null && aContent.StringOption2 != "")
			{
				Mp3 = aContent.StringOption2;
			}
			if (!Mp3.StartsWith("http"))
			{
				Mp3 = S3_LOCATION + Mp3;
			}

			System.Console.WriteLine("Mp3 = " + Mp3);

			Play();
		}

		// aPercentage is a fraction of the duration: 0.25 on a 200,000 ms track seeks to 50,000
		// ms. Nothing happens without a player.
		public void SeekTo(float aPercentage)
		{
			if (player != null)
			{
				player.SeekTo(System.Convert.ToInt32(System.Math.Round(player.Duration * aPercentage)));
			}
		}

		// Being async void, callers get control back at the await, before the data source is set;
		// failures after that point are caught and logged below.
		public async void Play()
		{
			if (paused && player != null)
			{
				paused = false;
				player.Start();

				StartForeground();
				RegisterRemoteClient();

				remoteControlClient.SetPlaybackState(RemoteControlPlayState.Playing);
				return;
			}

			if (player == null)
			{
				IntializePlayer();
			}

			// A player that is already playing is left alone, so repeated Play calls do not
			// restart the track.
			if (player.IsPlaying)
			{
				return;
			}

			// Tell player to attempt to start audio buffering
			try
			{
				await player.SetDataSourceAsync(ApplicationContext, Android.Net.Uri.Parse(Mp3));

				if (audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain) != AudioFocusRequest.Granted)
				{
					System.Console.WriteLine("Could not get audio focus");
				}

				// PrepareAsync returns at once; the sound actually starts in the Prepared handler.
				player.PrepareAsync();

				AquireWifiLock();

				StartForeground();
				RegisterRemoteClient();
				remoteControlClient.SetPlaybackState(RemoteControlPlayState.Buffering);
				UpdateMetadata();
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("Unable to start playback: " + e);
			}            
		}
		/// <summary>
		/// Updates the metadata.
		/// This information is visible to the user from their lock screen, notification panel, or android wear.
		/// </summary>
		void UpdateMetadata()
		{
			if (remoteControlClient == null || remoteControlClient.EditMetadata(true) == null)
			{
				return;
			}

			var meta = remoteControlClient.EditMetadata(true);
			meta.PutString(MetadataKey.Artist, mContent.Partner.Name);
			meta.PutString(MetadataKey.Title, mContent.Name);

			var bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.splash_image);


			meta.PutBitmap(BitmapKey.Artwork, bitmap);

			meta.Apply();
		}

		void StartForeground()
		{
		}

		// Keeps the player and the Wi-Fi lock so Play can resume from the same position; only the
		// foreground state is dropped.
		public void Pause()
		{
			if (player == null) return;

			if (player.IsPlaying)
			{
				player.Pause();
			}

			StopForeground(true);
			paused = true;
		}

		// Resets paused and isPrepared, so the next Play takes the full setup path instead of the
		// resume branch.
		public void Stop()
		{
			if (player == null) return;

			if (player.IsPlaying)
			{
				player.Stop();
			}

			player.Reset();
			player.Release();
			player = null;

			paused = false;
			isPrepared = false;

			StopForeground(true);
			ReleaseWifiLock();
		}

		// The lock is created lazily and set to null on release, so each Stop-to-Play cycle gets a
		// new one.
		void AquireWifiLock()
		{
			if (wifiLock == null)
			{
				wifiLock = wifiManager.CreateWifiLock(WifiMode.Full, "xamarin_wifi_lock");
			}
			wifiLock.Acquire();
		}

		void ReleaseWifiLock()
		{
			if (wifiLock == null) return;
			wifiLock.Release();
			wifiLock = null;
		}

		// Releases the player, the Wi-Fi lock, audio focus and the media session when the system
		// destroys the service.
		public override void OnDestroy()
		{
			base.OnDestroy();
			if (player != null)
			{
				player.Release();
				player = null;
			}
			ReleaseWifiLock();
			audioManager.AbandonAudioFocus(this);
			if (mediaSession != null)
			{
				mediaSession.Release();
			}
		}

		//AudioManager.IOnAudioFocusChangeListener impl

		public void OnAudioFocusChange(AudioFocus focusChange)
		{
			if (player == null) return;

			// Ducking lowers the volume to 10% and a later Gain restores it to full, restarting a
			// prepared player that is not playing; a transient loss pauses and a permanent loss
			// stops.
			switch (focusChange)
			{

				case AudioFocus.Gain:
					if (player == null)
					{
						IntializePlayer();
					}
					else if (!player.IsPlaying && isPrepared)
					{
						player?.Start();
						paused = false;
					}
					player.SetVolume(1.0f, 1.0f);//Turn it up!
					break;
				case AudioFocus.Loss:
					//We have lost focus stop!
					Stop();
					break;
				case AudioFocus.LossTransient:
					//We have lost focus for a short time, but likely to resume so pause
					Pause();
					break;
				case AudioFocus.LossTransientCanDuck:
					//We have lost focus but should till play at a muted 10% volume
					if (player != null && player.IsPlaying)
					{
						player.SetVolume(.1f, .1f);//turn it down!
					}
					break;
			}
		}
	}
}
