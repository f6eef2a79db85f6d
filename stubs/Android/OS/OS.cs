// Stand-in for Android.OS: binders, parcelables, the system clock (the device's host clock) and wake locks (plain state).
using System;
using Android.Host;

namespace Android.OS
{
	public interface IBinder : Android.Runtime.IJavaObject { }

	public interface IParcelable : Android.Runtime.IJavaObject { }

	public class Binder : Java.Lang.Object, IBinder { }

	public class Looper : Java.Lang.Object
	{
		public static Looper MainLooper { get; } = new Looper ();
	}

	// Posts to the device's UI looper; delays run on the host clock.
	public class Handler : Java.Lang.Object
	{
		public Handler (Looper looper) { }
		public bool Post (Action r) { Device.Post (r); return true; }
		public bool PostDelayed (Action r, long delayMillis) { Device.Post (r, delayMillis); return true; }
	}

	public static class SystemClock
	{
		public static long ElapsedRealtime () => Device.Uptime;
	}

	[Flags]
	public enum WakeLockFlags { Partial = 1 }

	public class PowerManager : Java.Lang.Object
	{
		public WakeLock NewWakeLock (WakeLockFlags levelAndFlags, string tag) => new WakeLock ();

		public class WakeLock : Java.Lang.Object
		{
			public bool IsHeld { get; private set; }
			public void Acquire () => IsHeld = true;
			public void Release () => IsHeld = false;
		}
	}
}
