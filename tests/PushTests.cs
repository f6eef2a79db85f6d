// The push binding (002_Solnetra) through PushManager's public calls, run against the SDK's stand-in Java side.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Com.Solnetra.Notification;
using Solnetra;
using Xunit;
using Sdk = SolnetraSdk.PushManager;

namespace Tests
{
	/// <summary>
	/// The tests change process-wide push state (tokens, tags, user id, history, settings), so this
	/// collection runs one test at a time.
	/// </summary>
	[CollectionDefinition ("Push", DisableParallelization = true)]
	public class PushCollection { }

	[Collection ("Push")]
	public class PushTests
	{
		/// <summary>
		/// Keeps every broadcast and still passes it to the base Context, so delivery goes on as
		/// usual.
		/// </summary>
		class TestContext : Context
		{
			public readonly List<Intent> Broadcasts = new List<Intent> ();
			public override void SendBroadcast (Intent intent)
			{
				Broadcasts.Add (intent);
				base.SendBroadcast (intent);
			}
		}

		/// <summary>
		/// Serves as the callback for sending tags, reading tags and merging users at once. Calls
		/// keeps the order of the callbacks, and Tags keeps the last map sent or received.
		/// </summary>
		class Recorder : Java.Lang.Object, ISendPushTagsCallBack, PushManager.IGetTagsListener, PushManager.IMergeUserCallback
		{
			public readonly List<string> Calls = new List<string> ();
			public IDictionary<string, Java.Lang.Object> Tags;
			public void OnTagsSent (IDictionary<string, Java.Lang.Object> p0) { Tags = p0; Calls.Add ("sent"); }
			public void OnTagsError (Java.Lang.Exception p0) => Calls.Add ("send error: " + p0.Message);
			public void OnTagsReceived (IDictionary<string, Java.Lang.Object> p0) { Tags = p0; Calls.Add ("received"); }
			public void OnError (Java.Lang.Exception p0) => Calls.Add ("get error: " + p0.Message);
			public void OnSuccess () => Calls.Add ("merged");
			public void OnError (string p0) => Calls.Add ("merge error: " + p0);
		}

		class Factory : AbsNotificationFactory
		{
			/// <summary>
			/// Builds the shown text as "Factory: " plus the push JSON's title.
			/// </summary>
			public override string OnGenerateNotification (string p0) => "Factory: " + Newtonsoft.Json.Linq.JObject.Parse (p0) ["title"];
		}

		readonly TestContext ctx = new TestContext ();
		readonly PushManager pm;

		/// <summary>
		/// xUnit builds a new instance for each test. Each test therefore starts with a fresh
		/// context, an initialized manager and a registration already done.
		/// </summary>
		public PushTests ()
		{
			PushManager.InitializePushManager (ctx, "APP-0001", "sender-0001");
			pm = PushManager.GetInstance (ctx);
			pm.RegisterForPushNotifications ();
		}

		[Fact]
		public void RegisterUnregisterAndToken ()
		{
			Assert.Same (pm, PushManager.GetInstance (ctx));
			// Unregistering drops the token, and registering again brings back the same token. The
			// hardware id is non-empty and the same on every call.
			var token = PushManager.GetPushToken (ctx);
			Assert.NotNull (token);
			pm.UnregisterForPushNotifications ();
			Assert.Null (PushManager.GetPushToken (ctx));
			pm.RegisterForPushNotifications ();
			Assert.Equal (token, PushManager.GetPushToken (ctx));
			Assert.NotEmpty (PushManager.GetSolnetraHWID (ctx));
			Assert.Equal (PushManager.GetSolnetraHWID (ctx), PushManager.GetSolnetraHWID (ctx));
		}

		[Fact]
		public void TagsAreSentIncrementedAndReadBack ()
		{
			var r = new Recorder ();
			PushManager.SendTags (ctx, new Dictionary<string, Java.Lang.Object> { ["name"] = "Ann", ["visits"] = new Java.Lang.Integer (2) }, r);
			// IncrementalTag adds to the stored value instead of replacing it: 2 plus 3 gives 5,
			// both in the send callback and when read back.
			PushManager.SendTags (ctx, new Dictionary<string, Java.Lang.Object> { ["visits"] = (Java.Lang.Object) PushManager.IncrementalTag (new Java.Lang.Integer (3)) }, r);
			Assert.Equal ("5", r.Tags ["visits"].ToString ());
			PushManager.GetTagsAsync (ctx, r);
			Assert.Equal (new [] { "sent", "sent", "received" }, r.Calls);
			Assert.Equal ("Ann", r.Tags ["name"].ToString ());
			Assert.Equal (5, ((Java.Lang.Integer) r.Tags ["visits"]).IntValue ());
		}

		[Fact]
		public void TagsAndMergeBeforeRegistrationReportErrors ()
		{
			var r = new Recorder ();
			pm.UnregisterForPushNotifications ();
			PushManager.SendTags (ctx, new Dictionary<string, Java.Lang.Object> { ["name"] = "Ann" }, r);
			PushManager.GetTagsAsync (ctx, r);
			pm.MergeUserId ("u1", "u2", true, r);
			// Each message is cut after its first colon and the space after it, for example "send
			// error: ". Each error also mentions that the device is not registered.
			Assert.Equal (new [] { "send error: ", "get error: ", "merge error: " }, r.Calls.Select (c => c.Substring (0, c.IndexOf (':') + 2)));
			Assert.All (r.Calls, c => Assert.Contains ("not registered", c));
		}

		[Fact]
		public void UserIdAndMerge ()
		{
			var r = new Recorder ();
			pm.SetUserId (ctx, "u1");
			Assert.Equal ("u1", Sdk.UserId);
			// A null callback is accepted when sending tags.
			PushManager.SendTags (ctx, new Dictionary<string, Java.Lang.Object> { ["city"] = "Lyon" }, null);
			// Merging u1 into u2 moves the user id, and the city tag stays readable. Merging u2
			// into null with false clears the user id and leaves no tags.
			pm.MergeUserId ("u1", "u2", true, r);
			Assert.Equal ("u2", Sdk.UserId);
			PushManager.GetTagsAsync (ctx, r);
			Assert.Equal ("Lyon", r.Tags ["city"].ToString ());
			pm.MergeUserId ("u2", null, false, r);
			Assert.Null (Sdk.UserId);
			PushManager.GetTagsAsync (ctx, r);
			Assert.Empty (r.Tags);
			Assert.Equal (new [] { "merged", "received", "merged", "received" }, r.Calls);
		}

		[Fact]
		public void Badge ()
		{
			// 0 plus 2 gives 2. After setting 7, one delivered push raises the badge to 8.
			pm.BadgeNumber = 0;
			pm.AddBadgeNumber (2);
			Assert.Equal (2, pm.BadgeNumber);
			pm.BadgeNumber = 7;
			Sdk.Deliver ("{\"title\":\"t\",\"message\":\"m\"}");
			Assert.Equal (8, pm.BadgeNumber);
		}

		[Fact]
		public void LaunchNotificationAndHistoryWithCapacity ()
		{
			var capacity = PushManager.PushHistoryCapacity;
			// With a capacity of 2, three deliveries keep only the last two. The static capacity
			// is set back before the asserts, so a failing assert doesn't leave it changed for
			// other tests.
			PushManager.PushHistoryCapacity = 2;
			pm.ClearPushHistory ();
			foreach (var n in new [] { 1, 2, 3 })
				Sdk.Deliver ("{\"title\":\"t" + n + "\",\"message\":\"m" + n + "\"}");
			PushManager.PushHistoryCapacity = capacity;
			Assert.Equal (new [] { "{\"title\":\"t2\",\"message\":\"m2\"}", "{\"title\":\"t3\",\"message\":\"m3\"}" }, pm.PushHistory);
			Assert.Equal ("{\"title\":\"t3\",\"message\":\"m3\"}", pm.LaunchNotification);
			pm.ClearLaunchNotification ();
			Assert.Null (pm.LaunchNotification);
			pm.ClearPushHistory ();
			Assert.Empty (pm.PushHistory);
		}

		[Fact]
		public void DeliveredPushIsBroadcastWithItsCustomData ()
		{
			var push = "{\"title\":\"t\",\"message\":\"m\",\"url\":\"/2/12\",\"userdata\":{\"u\":\"x\"}}";
			Sdk.Deliver (push);
			var intent = Assert.Single (ctx.Broadcasts);
			// The broadcast action is the package name, a dot and PushReceiveEvent. The raw push
			// JSON travels in the extra of that name, and GetCustomData returns its userdata
			// object as JSON.
			Assert.Equal (ctx.PackageName + "." + PushManager.PushReceiveEvent, intent.Action);
			Assert.Equal (push, intent.GetStringExtra (PushManager.PushReceiveEvent));
			Assert.Equal ("{\"u\":\"x\"}", pm.GetCustomData (intent.Extras));
		}

		[Fact]
		public void LocalNotifications ()
		{
			PushManager.ClearLocalNotifications (ctx);
			// Each scheduled notification gets its own id, which is the key in Sdk.Local. Clearing
			// one by id leaves the other with its 120 seconds.
			var first = PushManager.ScheduleLocalNotification (ctx, "Pray", 60);
			var second = PushManager.ScheduleLocalNotification (ctx, "Read", new Android.OS.Bundle (), 120);
			Assert.NotEqual (first, second);
			Assert.Equal (new [] { "Pray", "Read" }, Sdk.Local.Values.Select (l => l.Message));
			PushManager.ClearLocalNotification (ctx, first);
			Assert.Equal (new [] { second }, Sdk.Local.Keys);
			Assert.Equal (120, Sdk.Local [second].Seconds);
			PushManager.ClearLocalNotifications (ctx);
			Assert.Empty (Sdk.Local);
		}

		[Fact]
		public void NotificationSettings ()
		{
			PushManager.SetSoundNotificationType (ctx, SoundType.NoSound);
			PushManager.SetVibrateNotificationType (ctx, VibrateType.Always);
			PushManager.SetColorLED (ctx, 0x00FF0000);
			PushManager.SetEnableLED (ctx, false);
			PushManager.SetLightScreenOnNotification (ctx, true);
			PushManager.SetNotificationIconBackgroundColor (ctx, 0x123456);
			Assert.Equal (("NO_SOUND", "ALWAYS", 0x00FF0000, false, true, 0x123456),
				(Sdk.Sound.ToString (), Sdk.Vibrate.ToString (), Sdk.LedColor, Sdk.LedEnabled, Sdk.LightScreen, Sdk.IconColor));
			Assert.True (PushManager.IsNotificationEnabled (ctx));

			PushManager.ClearNotificationCenter (ctx);
			// In simple mode each push replaces the one shown before, so only "Factory: Two"
			// remains. In multi mode a push is added to the list, and without a factory its
			// message is shown as it is.
			PushManager.SetSimpleNotificationMode (ctx);
			pm.SetNotificationFactory (new Factory ());
			Sdk.Deliver ("{\"title\":\"One\",\"message\":\"m\"}");
			Sdk.Deliver ("{\"title\":\"Two\",\"message\":\"m\"}");
			Assert.Equal (new [] { "Factory: Two" }, Sdk.Shown);
			pm.SetNotificationFactory (null);
			PushManager.SetMultiNotificationMode (ctx);
			Sdk.Deliver ("{\"title\":\"Three\",\"message\":\"Plain\"}");
			Assert.Equal (new [] { "Factory: Two", "Plain" }, Sdk.Shown);
			PushManager.ClearNotificationCenter (ctx);
			Assert.Empty (Sdk.Shown);
		}

		[Fact]
		public void RichPageEvents ()
		{
			var seen = new List<string> ();
			// The sender must be pm itself, which is written as True. After both handlers are
			// removed, a later action adds nothing, so the count stays at 2.
			EventHandler<PushManager.RichPageActionEventArgs> onAction = (s, e) => seen.Add ((s == pm) + " " + e.P0);
			EventHandler onClosed = (s, e) => seen.Add ("closed");
			pm.RichPageAction += onAction;
			pm.RichPageClosed += onClosed;
			Sdk.Deliver ("{\"title\":\"t\",\"message\":\"m\",\"richPage\":\"https://pages.example/offer\"}");
			Assert.Equal ("https://pages.example/offer", Sdk.RichPage);
			Sdk.RichPageAction ("subscribe");
			Sdk.CloseRichPage ();
			Assert.Null (Sdk.RichPage);
			Assert.Equal (new [] { "True subscribe", "closed" }, seen);
			pm.RichPageAction -= onAction;
			pm.RichPageClosed -= onClosed;
			Sdk.RichPageAction ("again");
			Assert.Equal (2, seen.Count);
		}

		[Fact]
		public void GeoAndBeaconTracking ()
		{
			// Geo tracking stops from either the static call or the instance call, whichever
			// started it.
			pm.StartTrackingGeoPushes ();
			Assert.True (Sdk.GeoTracking);
			PushManager.StopTrackingGeoPushes (ctx);
			Assert.False (Sdk.GeoTracking);
			PushManager.StartTrackingGeoPushes (ctx);
			pm.StopTrackingGeoPushes ();
			Assert.False (Sdk.GeoTracking);
			pm.StartTrackingBeaconPushes ();
			PushManager.SetBeaconBackgroundMode (ctx, true);
			Assert.True (Sdk.BeaconTracking && Sdk.BeaconBackgroundMode);
			pm.StopTrackingBeaconPushes ();
			Assert.False (Sdk.BeaconTracking);
		}

		[Fact]
		public void InAppPurchaseIsTracked ()
		{
			var date = new Java.Util.Date ();
			PushManager.TrackInAppRequest (ctx, "tx-1", new Java.Math.BigDecimal ("4.99"), "Hymnal", date);
			// The BigDecimal "4.99" is recorded as the decimal 4.99m. The recorded purchase must
			// equal one built from the same id, amount, name and date.
			Assert.Equal (new SolnetraSdk.InAppPurchase ("tx-1", 4.99m, "Hymnal", date), Sdk.Purchases.Last ());
		}
	}
}
