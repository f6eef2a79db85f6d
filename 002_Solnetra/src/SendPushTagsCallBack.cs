/*
 * Binds, in both directions, the Java callback interface that reports how sending tags ended. A C#
 * class implementing ISendPushTagsCallBack can be handed to Java, which calls back through the
 * static n_ handlers named in the Register attributes; each handler resolves the C# object and
 * converts the exception or map before calling it. ISendPushTagsCallBackInvoker goes the other
 * way: it wraps a Java object that implements the interface, so C# calls reach it through JNI
 * method IDs looked up on first use.
 */
using System;
using Android.Runtime;

namespace Solnetra {

	[Register ("com/solnetra/SendPushTagsCallBack", "", "Solnetra.ISendPushTagsCallBackInvoker")]
	public partial interface ISendPushTagsCallBack : IJavaObject {

		/// <summary>
		/// The third argument names the handler getter, the invoker type that declares it, and its
		/// assembly.
		/// </summary>
		[Register ("onTagsError", "(Ljava/lang/Exception;)V", "GetOnTagsError_Ljava_lang_Exception_Handler:Solnetra.ISendPushTagsCallBackInvoker, EltaTra")]
		void OnTagsError (global::Java.Lang.Exception p0);

		[Register ("onTagsSent", "(Ljava/util/Map;)V", "GetOnTagsSent_Ljava_util_Map_Handler:Solnetra.ISendPushTagsCallBackInvoker, EltaTra")]
		void OnTagsSent (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0);

	}

	[global::Android.Runtime.Register ("com/solnetra/SendPushTagsCallBack", DoNotGenerateAcw=true)]
	internal class ISendPushTagsCallBackInvoker : global::Java.Lang.Object, ISendPushTagsCallBack {

		IntPtr class_ref;

		/// <summary>
		/// Loaded once when the type initialises, and used only to check instances in Validate.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/solnetra/SendPushTagsCallBack");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ISendPushTagsCallBackInvoker); }
		}

		public static ISendPushTagsCallBack GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISendPushTagsCallBack> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so a handle of another Java type throws
			// InvalidCastException with both class names instead of being wrapped.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.solnetra.SendPushTagsCallBack"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global class reference made in the constructor is released once; zeroing it
			// makes a second Dispose skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISendPushTagsCallBackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// A local reference would die when the current native call returns, so the class is
			// kept as a global reference and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onTagsError_Ljava_lang_Exception_;
		static Delegate GetOnTagsError_Ljava_lang_Exception_Handler ()
		{
			if (cb_onTagsError_Ljava_lang_Exception_ == null)
				cb_onTagsError_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnTagsError_Ljava_lang_Exception_);
			return cb_onTagsError_Ljava_lang_Exception_;
		}

		static void n_OnTagsError_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Solnetra.ISendPushTagsCallBack __this = global::Java.Lang.Object.GetObject<global::Solnetra.ISendPushTagsCallBack> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnTagsError (p0);
		}

		IntPtr id_onTagsError_Ljava_lang_Exception_;
		public unsafe void OnTagsError (global::Java.Lang.Exception p0)
		{
			// The method ID is looked up on first use and cached; the exception is passed as the
			// only argument.
			if (id_onTagsError_Ljava_lang_Exception_ == IntPtr.Zero)
				id_onTagsError_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onTagsError", "(Ljava/lang/Exception;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onTagsError_Ljava_lang_Exception_, __args);
		}

		static Delegate cb_onTagsSent_Ljava_util_Map_;
		static Delegate GetOnTagsSent_Ljava_util_Map_Handler ()
		{
			if (cb_onTagsSent_Ljava_util_Map_ == null)
				cb_onTagsSent_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnTagsSent_Ljava_util_Map_);
			return cb_onTagsSent_Ljava_util_Map_;
		}

		static void n_OnTagsSent_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Solnetra.ISendPushTagsCallBack __this = global::Java.Lang.Object.GetObject<global::Solnetra.ISendPushTagsCallBack> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java map is viewed as an IDictionary without taking ownership of its reference.
			global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0 = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnTagsSent (p0);
		}

		IntPtr id_onTagsSent_Ljava_util_Map_;
		public unsafe void OnTagsSent (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
		{
			if (id_onTagsSent_Ljava_util_Map_ == IntPtr.Zero)
				id_onTagsSent_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onTagsSent", "(Ljava/util/Map;)V");
			// The dictionary becomes a local Java map reference, which is deleted right after the
			// call so it does not leak.
			IntPtr native_p0 = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_onTagsSent_Ljava_util_Map_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
