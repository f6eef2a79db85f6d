/*
 * Describes the Java MergeUserCallback interface, which reports the result of a user merge through
 * onError with a message string or through onSuccess. It also provides IMergeUserCallbackInvoker,
 * the managed wrapper for a Java object that implements the interface. Calls from C# go through
 * the invoker's OnError and OnSuccess, which look up method IDs on the object's own class and call
 * it over JNI. Calls from Java into a managed implementation arrive at the static n_ handlers,
 * which find the managed object and invoke its interface method.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Solnetra {
	public partial class PushManager {

		/// <summary>
		///  Interface interested in merging users and that receives notification upon callback
		/// </summary>
		[global::Android.Runtime.Register ("com/solnetra/PushManager$MergeUserCallback", "", "Solnetra.PushManager/IMergeUserCallbackInvoker")]
		public partial interface IMergeUserCallback : IJavaObject {

			/// <summary>
			/// The connector names the handler in IMergeUserCallbackInvoker that Java uses when the
			/// callback is implemented in C#.
			/// </summary>
			[Register ("onError", "(Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_Handler:Solnetra.PushManager/IMergeUserCallbackInvoker, EltaTra")]
			void OnError (string p0);

			[Register ("onSuccess", "()V", "GetOnSuccessHandler:Solnetra.PushManager/IMergeUserCallbackInvoker, EltaTra")]
			void OnSuccess ();

		}

		[global::Android.Runtime.Register ("com/solnetra/PushManager$MergeUserCallback", DoNotGenerateAcw=true)]
		internal class IMergeUserCallbackInvoker : global::Java.Lang.Object, IMergeUserCallback {

			IntPtr class_ref;

			/// <summary>
			/// The interface class, used only to check handles in Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/solnetra/PushManager$MergeUserCallback");

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IMergeUserCallbackInvoker); }
			}

			public static IMergeUserCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IMergeUserCallback> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Evaluated before the base constructor stores the handle, so an object that does
				// not implement MergeUserCallback throws InvalidCastException and no wrapper is
				// created.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.solnetra.PushManager.MergeUserCallback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Frees the per-instance global class reference first. Zeroing it guards against a
				// second delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IMergeUserCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The object's concrete class is kept as a global reference so that later method
				// lookups can use it after this frame ends.
				IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}
			static Delegate cb_onError_Ljava_lang_String_;
			static Delegate GetOnError_Ljava_lang_String_Handler ()
			{
				if (cb_onError_Ljava_lang_String_ == null)
					cb_onError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Ljava_lang_String_);
				return cb_onError_Ljava_lang_String_;
			}

			static void n_OnError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Solnetra.PushManager.IMergeUserCallback __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IMergeUserCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Java message string is converted without taking over the caller's reference.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnError (p0);
			}

			IntPtr id_onError_Ljava_lang_String_;
			public unsafe void OnError (string p0)
			{
				if (id_onError_Ljava_lang_String_ == IntPtr.Zero)
					id_onError_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onError", "(Ljava/lang/String;)V");
				// The message becomes a temporary Java string that is released right after the
				// call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (Handle, id_onError_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

			static Delegate cb_onSuccess;
			static Delegate GetOnSuccessHandler ()
			{
				if (cb_onSuccess == null)
					cb_onSuccess = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSuccess);
				return cb_onSuccess;
			}

			static void n_OnSuccess (IntPtr jnienv, IntPtr native__this)
			{
				global::Solnetra.PushManager.IMergeUserCallback __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IMergeUserCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnSuccess ();
			}

			IntPtr id_onSuccess;
			public void OnSuccess ()
			{
				if (id_onSuccess == IntPtr.Zero)
					id_onSuccess = JNIEnv.GetMethodID (class_ref, "onSuccess", "()V");
				// No arguments, so the cached ID is called directly without a JValue array.
				JNIEnv.CallVoidMethod (Handle, id_onSuccess);
			}

		}
	}
}
