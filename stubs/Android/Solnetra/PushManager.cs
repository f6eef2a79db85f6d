// Stand-in for the push vendor's Java SDK (com/solnetra/...) and its push service on this device: plain state in memory, no network.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolnetraSdk
{
	[Register ("com/solnetra/notification/SoundType")]
	public sealed class SoundType
	{
		public static readonly SoundType DEFAULT_MODE = new SoundType ("DEFAULT_MODE"), NO_SOUND = new SoundType ("NO_SOUND"), ALWAYS = new SoundType ("ALWAYS");
		readonly string name;
		SoundType (string name) { this.name = name; }
		public override string ToString () => name;
	}

	[Register ("com/solnetra/notification/VibrateType")]
	public sealed class VibrateType
	{
		public static readonly VibrateType DEFAULT_MODE = new VibrateType ("DEFAULT_MODE"), NO_VIBRATE = new VibrateType ("NO_VIBRATE"), ALWAYS = new VibrateType ("ALWAYS");
		readonly string name;
		VibrateType (string name) { this.name = name; }
		public override string ToString () => name;
	}

	public record LocalNotification (string Message, Bundle Extras, int Seconds);
	public record InAppPurchase (string TransactionId, decimal UnitPrice, string ProductName, Java.Util.Date DateUtc);

	// The Java class com/solnetra/PushManager (lower-case members are its Java methods, called through JNIEnv),
	// with this device's state as static properties, and the host's calls: Deliver, RichPageAction, CloseRichPage.
	[Register ("com/solnetra/PushManager")]
	public sealed class PushManager
	{
		public static int PUSH_HISTORY_CAPACITY = 16;
		static PushManager instance;
		static int lastLocalId;

		public static Context Context { get; private set; }
		public static bool Registered { get; private set; }
		public static string Token { get; private set; }
		public static string Hwid { get; private set; }
		public static string UserId { get; private set; }
		public static int Badge { get; private set; }
		public static string LaunchNotification { get; private set; }
		public static List<object> History { get; } = new List<object> ();
		public static Dictionary<object, object> Tags { get; } = new Dictionary<object, object> ();
		public static List<string> Shown { get; } = new List<string> ();
		public static Dictionary<int, LocalNotification> Local { get; } = new Dictionary<int, LocalNotification> ();
		public static List<InAppPurchase> Purchases { get; } = new List<InAppPurchase> ();
		public static bool NotificationsEnabled { get; set; } = true;
		public static bool MultiMode { get; private set; } = true;
		public static SoundType Sound { get; private set; } = SoundType.DEFAULT_MODE;
		public static VibrateType Vibrate { get; private set; } = VibrateType.DEFAULT_MODE;
		public static int LedColor { get; private set; }
		public static bool LedEnabled { get; private set; } = true;
		public static bool LightScreen { get; private set; }
		public static int IconColor { get; private set; }
		public static IJavaObject Factory { get; private set; }
		public static IJavaObject RichPageListener { get; private set; }
		public static string RichPage { get; private set; }
		public static bool GeoTracking { get; private set; }
		public static bool BeaconTracking { get; private set; }
		public static bool BeaconBackgroundMode { get; private set; }

		static void Call (IJavaObject peer, string name, string sig, params object [] args)
		{
			if (peer != null)
				JNIEnv.Invoke (peer, null, name, sig, args);
		}

		public static PushManager getInstance (Context context)
		{
			Context = context;
			return instance ??= new PushManager ();
		}

		public static void initializePushManager (Context context, string appId, string senderId)
		{
			Context = context;
		}

		public void onStartup (Context context) { }

		public void registerForPushNotifications ()
		{
			Token ??= Convert.ToHexString (RandomNumberGenerator.GetBytes (32)).ToLowerInvariant ();
			Registered = true;
		}

		public void unregisterForPushNotifications () => Registered = false;
		public static string getPushToken (Context context) => Registered ? Token : null;
		public static string getSolnetraHWID (Context context) => Hwid ??= Guid.NewGuid ().ToString ("N");

		public static void sendTags (Context context, Dictionary<object, object> tags, IJavaObject callback)
		{
			if (!Registered) {
				Call (callback, "onTagsError", "(Ljava/lang/Exception;)V", new Java.Lang.Exception ("The device is not registered for pushes"));
				return;
			}
			foreach (var tag in tags)
				Tags [tag.Key] = tag.Value is Dictionary<object, object> op && (string) op ["operation"] == "increment"
					? new Java.Lang.Integer (((Tags.GetValueOrDefault (tag.Key) as Java.Lang.Integer)?.IntValue () ?? 0) + ((Java.Lang.Integer) op ["value"]).IntValue ())
					: tag.Value;
			Call (callback, "onTagsSent", "(Ljava/util/Map;)V", new Dictionary<object, object> (Tags));
		}

		public static void getTagsAsync (Context context, IJavaObject listener)
		{
			if (Registered)
				Call (listener, "onTagsReceived", "(Ljava/util/Map;)V", new Dictionary<object, object> (Tags));
			else
				Call (listener, "onError", "(Ljava/lang/Exception;)V", new Java.Lang.Exception ("The device is not registered for pushes"));
		}

		public static Dictionary<object, object> incrementalTag (Java.Lang.Integer value) =>
			new Dictionary<object, object> { ["operation"] = "increment", ["value"] = value };

		public void setUserId (Context context, string userId) => UserId = userId;

		public void mergeUserId (string oldUserId, string newUserId, bool keepTags, IJavaObject callback)
		{
			if (!Registered) {
				Call (callback, "onError", "(Ljava/lang/String;)V", "The device is not registered for pushes");
				return;
			}
			UserId = newUserId;
			if (!keepTags)
				Tags.Clear ();
			Call (callback, "onSuccess", "()V");
		}

		public int getBadgeNumber () => Badge;
		public void setBadgeNumber (int number) => Badge = number;
		public void addBadgeNumber (int number) => Badge += number;

		public string getLaunchNotification () => LaunchNotification;
		public void clearLaunchNotification () => LaunchNotification = null;
		public List<object> getPushHistory () => new List<object> (History);
		public void clearPushHistory () => History.Clear ();

		// A push bundle (the broadcast's extras) holds the push JSON; its custom data is the "userdata" object.
		public string getCustomData (Bundle pushBundle) => JObject.Parse (pushBundle.GetString ("PUSH_RECEIVE_EVENT") ?? "{}") ["userdata"]?.ToString (Formatting.None);

		public static int scheduleLocalNotification (Context context, string message, Bundle extras, int seconds)
		{
			Local [++lastLocalId] = new LocalNotification (message, extras, seconds);
			return lastLocalId;
		}

		public static int scheduleLocalNotification (Context context, string message, int seconds) => scheduleLocalNotification (context, message, null, seconds);
		public static void clearLocalNotification (Context context, int id) => Local.Remove (id);
		public static void clearLocalNotifications (Context context) => Local.Clear ();

		public static bool isNotificationEnabled (Context context) => NotificationsEnabled;
		public static void clearNotificationCenter (Context context) => Shown.Clear ();
		public static void setMultiNotificationMode (Context context) => MultiMode = true;
		public static void setSimpleNotificationMode (Context context) => MultiMode = false;
		public static void setSoundNotificationType (Context context, SoundType type) => Sound = type;
		public static void setVibrateNotificationType (Context context, VibrateType type) => Vibrate = type;
		public static void setColorLED (Context context, int color) => LedColor = color;
		public static void setEnableLED (Context context, bool enable) => LedEnabled = enable;
		public static void setLightScreenOnNotification (Context context, bool lightsOn) => LightScreen = lightsOn;
		public static void setNotificationIconBackgroundColor (Context context, int color) => IconColor = color;
		public void setNotificationFactory (IJavaObject factory) => Factory = factory;
		public void setRichPageListener (IJavaObject listener) => RichPageListener = listener;

		public void startTrackingGeoPushes () => GeoTracking = true;
		public void stopTrackingGeoPushes () => GeoTracking = false;
		public static void startTrackingGeoPushes (Context context) => GeoTracking = true;
		public static void stopTrackingGeoPushes (Context context) => GeoTracking = false;
		public void startTrackingBeaconPushes () => BeaconTracking = true;
		public void stopTrackingBeaconPushes () => BeaconTracking = false;
		public static void setBeaconBackgroundMode (Context context, bool backgroundMode) => BeaconBackgroundMode = backgroundMode;

		public static void trackInAppRequest (Context context, string transactionId, Java.Math.BigDecimal unitPrice, string productName, Java.Util.Date dateUtc) =>
			Purchases.Add (new InAppPurchase (transactionId, unitPrice.Value, productName, dateUtc));

		// Host call: a push arrives on the device. pushJson is its JSON: {"title", "message", "url", "richPage", "userdata", ...}.
		// It goes into the history, the badge and the launch notification, is shown, opens its rich page, and is broadcast.
		public static void Deliver (string pushJson)
		{
			var push = JObject.Parse (pushJson);
			History.Add (pushJson);
			while (History.Count > PUSH_HISTORY_CAPACITY)
				History.RemoveAt (0);
			Badge++;
			LaunchNotification = pushJson;
			var text = Factory != null
				? (string) JNIEnv.Invoke (Factory, null, "onGenerateNotification", "(Ljava/lang/String;)Ljava/lang/String;", pushJson)
				: (string) push ["message"];
			if (NotificationsEnabled && text != null) {
				if (!MultiMode)
					Shown.Clear ();
				Shown.Add (text);
			}
			RichPage = (string) push ["richPage"] ?? RichPage;
			Context?.SendBroadcast (new Intent (Context.PackageName + ".PUSH_RECEIVE_EVENT").PutExtra ("PUSH_RECEIVE_EVENT", pushJson));
		}

		// Host calls: the user acts on the open rich page, or closes it.
		public static void RichPageAction (string action) => Call (RichPageListener, "onRichPageAction", "(Ljava/lang/String;)V", action);

		public static void CloseRichPage ()
		{
			RichPage = null;
			Call (RichPageListener, "onRichPageClosed", "()V");
		}
	}
}
