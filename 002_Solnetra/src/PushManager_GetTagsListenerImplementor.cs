/*
 * Java-callable listener that turns GetTagsListener callbacks into .NET events. Its constructor
 * creates the Java peer; when Java invokes OnError or OnTagsReceived, the matching delegate field
 * is raised with the stored sender and a new event-args object. __IsEmpty reports whether any
 * handler is still attached.
 */
using System;
using Android.Runtime;

namespace Solnetra {
	public partial class PushManager {
		[global::Android.Runtime.Register ("mono/com/solnetra/PushManager_GetTagsListenerImplementor")]
		internal sealed class IGetTagsListenerImplementor : global::Java.Lang.Object, global::Solnetra.PushManager.IGetTagsListener {

			object sender;

			public IGetTagsListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/solnetra/PushManager_GetTagsListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// Runs the Java no-argument constructor on the peer created above. Only then is
				// the object fully usable from Java.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0169
			public global::System.EventHandler<global::Solnetra.PushManager.ErrorEventArgs> OnErrorHandler;
#pragma warning restore 0169

			public void OnError (global::Java.Lang.Exception p0)
			{
				// Copying to a local first means a handler removed on another thread between the
				// check and the call cannot cause a null invocation.
				var __h = OnErrorHandler;
				if (__h != null)
					__h (sender, new global::Solnetra.PushManager.ErrorEventArgs (p0));
			}
#pragma warning disable 0169
			public global::System.EventHandler<global::Solnetra.PushManager.TagsReceivedEventArgs> OnTagsReceivedHandler;
#pragma warning restore 0169

			public void OnTagsReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
			{
				var __h = OnTagsReceivedHandler;
				if (__h != null)
					__h (sender, new global::Solnetra.PushManager.TagsReceivedEventArgs (p0));
			}

			internal static bool __IsEmpty (IGetTagsListenerImplementor value)
			{
				return value.OnErrorHandler == null && value.OnTagsReceivedHandler == null;
			}
		}
	}
}
