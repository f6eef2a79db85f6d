// Stand-in for Android.Media (MediaPlayer as a clock on the device's host clock, audio focus granted, remote control and session state), Android.Net.Uri and Android.Net.Wifi locks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.OS;

namespace Android.Media
{
	public enum Stream { Music = 3 }

	public enum AudioFocus { LossTransientCanDuck = -3, LossTransient = -2, Loss = -1, Gain = 1 }

	public enum AudioFocusRequest { Granted = 1 }

	public enum MediaError { Unknown = 1 }

	// Plays nothing: position runs with the host clock from Start, over a stand-in Duration; Completion comes when the clock passes the end.
	public class MediaPlayer : Java.Lang.Object
	{
		public static int StandInDuration { get; set; } = 300000;
		// The players holding a sound (from its source until Reset), which the screen tells of and the clock moves on.
		internal static readonly List<MediaPlayer> Loaded = new List<MediaPlayer> ();
		long startedAt;
		int position;
		bool prepared;

		public string DataSource { get; private set; }
		public float Volume { get; private set; } = 1;
		public bool IsPlaying { get; private set; }
		public int Duration => prepared ? StandInDuration : 0;
		public int CurrentPosition => (int) Math.Min (Duration, position + (IsPlaying ? Device.Uptime - startedAt : 0));

		public event EventHandler Prepared;
		public event EventHandler Completion;
		public event EventHandler<ErrorEventArgs> Error;

		public void SetAudioStreamType (Stream streamtype) { }
		/// <summary>
		/// No wake lock is taken here, while Android's MediaPlayer holds one with these flags for
		/// as long as it plays.
		/// </summary>
		public void SetWakeMode (Context context, WakeLockFlags mode) { }
		public void SetVolume (float leftVolume, float rightVolume) => Volume = leftVolume;

		public Task SetDataSourceAsync (Context context, Android.Net.Uri uri)
		{
			DataSource = uri.ToString ();
			lock (Loaded) if (!Loaded.Contains (this)) Loaded.Add (this);
			return Task.CompletedTask;
		}

		public void PrepareAsync () => Device.Post (() => {
			if (System.Uri.IsWellFormedUriString (DataSource, UriKind.Absolute)) {
				prepared = true;
				Prepared?.Invoke (this, EventArgs.Empty);
			} else
				Error?.Invoke (this, new ErrorEventArgs (MediaError.Unknown));
		});

		/// <summary>
		/// Starting before Prepared has fired only returns here, while Android's MediaPlayer moves
		/// into its error state when started from the wrong state.
		/// </summary>
		public void Start ()
		{
			if (IsPlaying || !prepared)
				return;
			startedAt = Device.Uptime;
			IsPlaying = true;
		}

		public void Pause ()
		{
			position = CurrentPosition;
			IsPlaying = false;
		}

		public void Stop () { Pause (); prepared = false; }
		public void Reset () { Stop (); DataSource = null; position = 0; lock (Loaded) Loaded.Remove (this); }
		public bool Released { get; private set; }
		public void Release () { Reset (); Released = true; }

		public void SeekTo (int msec)
		{
			position = msec;
			startedAt = Device.Uptime;
		}

		internal static void Tick ()
		{
			lock (Loaded)
				foreach (var p in Loaded.Where (p => p.IsPlaying && p.CurrentPosition >= p.Duration).ToList ()) {
					p.Pause ();
					Device.Post (() => p.Completion?.Invoke (p, EventArgs.Empty));
				}
		}

		public class ErrorEventArgs : EventArgs
		{
			public ErrorEventArgs (MediaError what) { What = what; }
			public MediaError What { get; }
		}

		public interface IOnErrorListener : Android.Runtime.IJavaObject
		{
			bool OnError (MediaPlayer mp, MediaError what, int extra);
		}
	}

	// Focus is always granted; the device's host changes it (Device.ChangeAudioFocus) for the last listener that asked.
	public class AudioManager : Java.Lang.Object
	{
		internal IOnAudioFocusChangeListener FocusOwner;

		public AudioFocusRequest RequestAudioFocus (IOnAudioFocusChangeListener l, Stream streamType, AudioFocus durationHint)
		{
			FocusOwner = l;
			return AudioFocusRequest.Granted;
		}

		public AudioFocusRequest AbandonAudioFocus (IOnAudioFocusChangeListener l)
		{
			if (FocusOwner == l)
				FocusOwner = null;
			return AudioFocusRequest.Granted;
		}

		/// <summary>
		/// Both registrations do nothing here, so no media button or remote control events ever
		/// reach the receiver, unlike on Android.
		/// </summary>
		public void RegisterMediaButtonEventReceiver (ComponentName eventReceiver) { }
		public void RegisterRemoteControlClient (RemoteControlClient rcClient) { }

		public interface IOnAudioFocusChangeListener : Android.Runtime.IJavaObject
		{
			void OnAudioFocusChange (AudioFocus focusChange);
		}
	}

	[Flags]
	public enum RemoteControlFlags { Play = 4, PlayPause = 8, Pause = 16, Stop = 32 }

	public enum RemoteControlPlayState { Playing = 3, Buffering = 8 }

	public enum MetadataKey { Artist = 2, Title = 7 }

	public enum BitmapKey { Artwork = 100 }

	public class RemoteControlClient : Java.Lang.Object
	{
		public RemoteControlClient (PendingIntent mediaButtonIntent) { }
		public void SetTransportControlFlags (RemoteControlFlags transportControlFlags) { }
		public void SetPlaybackState (RemoteControlPlayState state) { }
		public MetadataEditor EditMetadata (bool startEmpty) => new MetadataEditor ();

		public class MetadataEditor : Java.Lang.Object
		{
			public MetadataEditor PutString (MetadataKey key, string value) => this;
			public MetadataEditor PutBitmap (BitmapKey key, Bitmap bitmap) => this;
			/// <summary>
			/// Apply stores nothing here: the editor ignores every value it is given, while Android
			/// sends the metadata to the remote control client.
			/// </summary>
			public void Apply () { }
		}
	}

	public enum RingtoneType { Notification = 2 }

	public static class RingtoneManager
	{
		public static Android.Net.Uri GetDefaultUri (RingtoneType type) => Android.Net.Uri.Parse ("content://settings/system/notification_sound");
	}
}

namespace Android.Media.Session
{
	public enum PlaybackStateCode { Playing = 3 }

	public class MediaSession : Java.Lang.Object
	{
		public MediaSession (Context context, string tag) { }
		public bool Active { set { } }
		public void SetMediaButtonReceiver (PendingIntent mbr) { }
		public void SetPlaybackState (PlaybackState state) { }
		public void Release () { }
	}

	public class PlaybackState : Java.Lang.Object
	{
		public const long ActionStop = 1, ActionPause = 2, ActionPlay = 4;

		public class Builder : Java.Lang.Object
		{
			public Builder SetActions (long actions) => this;
			public Builder SetState (PlaybackStateCode state, long position, float playbackSpeed, long updateTime) => this;
			/// <summary>
			/// The built state carries none of the actions, state or position passed to the
			/// builder, unlike Android's PlaybackState.Builder.
			/// </summary>
			public PlaybackState Build () => new PlaybackState ();
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri (string text) { this.text = text; }
		public static Uri Parse (string uriString) => new Uri (uriString);
		public override string ToString () => text;
	}
}

namespace Android.Net.Wifi
{
	public enum WifiMode { Full = 1 }

	public class WifiManager : Java.Lang.Object
	{
		public WifiLock CreateWifiLock (WifiMode lockType, string tag) => new WifiLock ();

		public class WifiLock : Java.Lang.Object
		{
			public bool IsHeld { get; private set; }
			/// <summary>
			/// The lock is only a flag here, so two acquires are undone by one release, while
			/// Android's Wi-Fi locks are reference-counted by default.
			/// </summary>
			public void Acquire () => IsHeld = true;
			public void Release () => IsHeld = false;
		}
	}
}
