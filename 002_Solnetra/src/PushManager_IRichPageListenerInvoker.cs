/*
 * Describes the Java RichPageListener interface, which reports a rich-page action with a string
 * and a page close with no data. It also provides IRichPageListenerInvoker, which wraps a Java
 * object that implements the interface. Outgoing calls resolve method IDs against the wrapped
 * object's class, kept as a per-instance global reference, and invoke them over JNI. Incoming
 * calls from Java reach the static n_ handlers, which locate the managed implementation and call
 * it. RichPageActionEventArgs carries the action string to handlers of PushManager's
 * RichPageAction event.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Solnetra {
	public partial class PushManager {

		[global::Android.Runtime.Register ("com/solnetra/PushManager$RichPageListener", "", "Solnetra.PushManager/IRichPageListenerInvoker")]
		public partial interface IRichPageListener : IJavaObject {

			/// <summary>
			/// The connector names the handler that Java uses to reach a managed implementation of
			/// onRichPageAction.
			/// </summary>
			[Register ("onRichPageAction", "(Ljava/lang/String;)V", "GetOnRichPageAction_Ljava_lang_String_Handler:Solnetra.PushManager/IRichPageListenerInvoker, EltaTra")]
			void OnRichPageAction (string p0);

			[Register ("onRichPageClosed", "()V", "GetOnRichPageClosedHandler:Solnetra.PushManager/IRichPageListenerInvoker, EltaTra")]
			void OnRichPageClosed ();

		}

		[global::Android.Runtime.Register ("com/solnetra/PushManager$RichPageListener", DoNotGenerateAcw=true)]
		internal class IRichPageListenerInvoker : global::Java.Lang.Object, IRichPageListener {

			IntPtr class_ref;

			/// <summary>
			/// The interface class, resolved once and used only by Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/solnetra/PushManager$RichPageListener");

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IRichPageListenerInvoker); }
			}

			public static IRichPageListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IRichPageListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects a handle of the wrong type before the base constructor runs, with an
				// InvalidCastException that names the object's actual class.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.solnetra.PushManager.RichPageListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the global class reference taken in the constructor before the base
				// object is disposed.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IRichPageListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Promotes the object's class to a global reference so it can serve as
				// ThresholdClass and for method lookups after this frame ends.
				IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}
			static Delegate cb_onRichPageAction_Ljava_lang_String_;
			static Delegate GetOnRichPageAction_Ljava_lang_String_Handler ()
			{
				if (cb_onRichPageAction_Ljava_lang_String_ == null)
					cb_onRichPageAction_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnRichPageAction_Ljava_lang_String_);
				return cb_onRichPageAction_Ljava_lang_String_;
			}

			static void n_OnRichPageAction_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Solnetra.PushManager.IRichPageListener __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IRichPageListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The action string from Java is converted without taking over the caller's
				// reference.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnRichPageAction (p0);
			}

			IntPtr id_onRichPageAction_Ljava_lang_String_;
			public unsafe void OnRichPageAction (string p0)
			{
				if (id_onRichPageAction_Ljava_lang_String_ == IntPtr.Zero)
					id_onRichPageAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRichPageAction", "(Ljava/lang/String;)V");
				// The action becomes a temporary Java string that is deleted after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (Handle, id_onRichPageAction_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

			static Delegate cb_onRichPageClosed;
			static Delegate GetOnRichPageClosedHandler ()
			{
				if (cb_onRichPageClosed == null)
					cb_onRichPageClosed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnRichPageClosed);
				return cb_onRichPageClosed;
			}

			static void n_OnRichPageClosed (IntPtr jnienv, IntPtr native__this)
			{
				global::Solnetra.PushManager.IRichPageListener __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IRichPageListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnRichPageClosed ();
			}

			IntPtr id_onRichPageClosed;
			public void OnRichPageClosed ()
			{
				if (id_onRichPageClosed == IntPtr.Zero)
					id_onRichPageClosed = JNIEnv.GetMethodID (class_ref, "onRichPageClosed", "()V");
				// Parameterless call on the cached ID. There is only a virtual path, because the
				// wrapped object is a Java implementation.
				JNIEnv.CallVoidMethod (Handle, id_onRichPageClosed);
			}

		}

		/// <summary>
		/// Event data for RichPageAction. P0 is the string passed to OnRichPageAction.
		/// </summary>
		public class RichPageActionEventArgs : global::System.EventArgs {
			public RichPageActionEventArgs (string p0)
			{
				this.p0 = p0;
			}

			string p0;
			public string P0 {
				get { return p0; }
			}
		}
	}
}
