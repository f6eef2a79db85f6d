// Uses the push binding as an app would: initialize, register, set the user, send and read tags, badge.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Solnetra;

/// <summary>
/// A bare Context subclass, enough to pass to the push calls in Main.
/// </summary>
class ExampleContext : Context { }

/// <summary>
/// Receives both the results of sending tags and of reading them back; Show prints each tag as
/// key=value, joined by commas.
/// </summary>
class TagCallbacks : Java.Lang.Object, ISendPushTagsCallBack, PushManager.IGetTagsListener
{
	static string Show (IDictionary<string, Java.Lang.Object> tags) => string.Join (", ", tags.Select (t => t.Key + "=" + t.Value));
	public void OnTagsSent (IDictionary<string, Java.Lang.Object> tags) => Console.WriteLine ("tags sent, now: " + Show (tags));
	public void OnTagsError (Java.Lang.Exception error) => Console.WriteLine ("tags not sent: " + error.Message);
	public void OnTagsReceived (IDictionary<string, Java.Lang.Object> tags) => Console.WriteLine ("tags read back: " + Show (tags));
	public void OnError (Java.Lang.Exception error) => Console.WriteLine ("tags not read: " + error.Message);
}

static class Program
{
	static void Main ()
	{
		var context = new ExampleContext ();
		var tagCallbacks = new TagCallbacks ();
		// The push manager is initialised before GetInstance and every other call.
		PushManager.InitializePushManager (context, "APP-0001", "sender-0001");
		var manager = PushManager.GetInstance (context);
		// The token is read before registering, and "null" is printed when none is returned.
		Console.WriteLine ("token before registering: " + (PushManager.GetPushToken (context) ?? "null"));
		// Tags are sent once before registering and again after, both times reporting to the same
		// callbacks.
		PushManager.SendTags (context, new Dictionary<string, Java.Lang.Object> { ["name"] = "Ann" }, tagCallbacks);

		manager.RegisterForPushNotifications ();
		Console.WriteLine ("token: " + PushManager.GetPushToken (context));
		Console.WriteLine ("hardware id: " + PushManager.GetSolnetraHWID (context));
		manager.SetUserId (context, "user-42");

		PushManager.SendTags (context, new Dictionary<string, Java.Lang.Object> { ["name"] = "Ann", ["visits"] = new Java.Lang.Integer (1) }, tagCallbacks);
		// IncrementalTag's result is cast to Java.Lang.Object to fit the dictionary's value type.
		PushManager.SendTags (context, new Dictionary<string, Java.Lang.Object> { ["visits"] = (Java.Lang.Object) PushManager.IncrementalTag (new Java.Lang.Integer (2)) }, tagCallbacks);
		// Reads the tags back; the answer reaches OnTagsReceived or OnError.
		PushManager.GetTagsAsync (context, tagCallbacks);

		// The badge is set to 3, changed through AddBadgeNumber(2), then read back.
		manager.BadgeNumber = 3;
		manager.AddBadgeNumber (2);
		Console.WriteLine ("badge: " + manager.BadgeNumber);
	}
}
