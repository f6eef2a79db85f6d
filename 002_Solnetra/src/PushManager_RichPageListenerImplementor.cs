/*
 * Java-callable implementation of RichPageListener that backs PushManager's RichPageAction and
 * RichPageClosed events. Java calls into it, and it raises whichever delegate fields are set, with
 * the PushManager as sender. __IsEmpty lets event removal detect when neither handler is left, so
 * the listener can be cleared.
 */
using System;
using Android.Runtime;

namespace Solnetra {
	public partial class PushManager {
		[global::Android.Runtime.Register ("mono/com/solnetra/PushManager_RichPageListenerImplementor")]
		internal sealed class IRichPageListenerImplementor : global::Java.Lang.Object, global::Solnetra.PushManager.IRichPageListener {

			object sender;

			public IRichPageListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/solnetra/PushManager_RichPageListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0169
			public global::System.EventHandler<global::Solnetra.PushManager.RichPageActionEventArgs> OnRichPageActionHandler;
#pragma warning restore 0169

			public void OnRichPageAction (string p0)
			{
				var __h = OnRichPageActionHandler;
				if (__h != null)
					__h (sender, new global::Solnetra.PushManager.RichPageActionEventArgs (p0));
			}
#pragma warning disable 0169
			public global::System.EventHandler OnRichPageClosedHandler;
#pragma warning restore 0169

			public void OnRichPageClosed ()
			{
				var __h = OnRichPageClosedHandler;
				// RichPageClosed carries no data, so a new empty EventArgs is sent.
				if (__h != null)
					__h (sender, new global::System.EventArgs ());
			}

			internal static bool __IsEmpty (IRichPageListenerImplementor value)
			{
				return value.OnRichPageActionHandler == null && value.OnRichPageClosedHandler == null;
			}
		}
	}
}
