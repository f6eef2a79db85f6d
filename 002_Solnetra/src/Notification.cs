/*
 * Lets C# code use three Java classes through JNI. AbsNotificationFactory is meant to be
 * subclassed, and its constructor creates the Java peer through the no-argument Java constructor.
 * When Java calls onGenerateNotification, the runtime gets the registered handler; its static
 * method finds the C# object, turns the Java string into a .NET string, calls the override and
 * returns the result as a new Java string. SoundType and VibrateType expose the Java static fields
 * ALWAYS, DEFAULT_MODE and NO_SOUND or NO_VIBRATE as properties that read the field on each
 * access.
 */
using System;
using Android.Runtime;

namespace Com.Solnetra.Notification {

	[global::Android.Runtime.Register ("com/solnetra/notification/AbsNotificationFactory", DoNotGenerateAcw=true)]
	public abstract partial class AbsNotificationFactory : global::Java.Lang.Object {

		protected AbsNotificationFactory ()
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("com/solnetra/notification/AbsNotificationFactory", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Creation is split in two: StartCreateInstance gives the handle whose local reference
			// the base constructor takes over, and FinishCreateInstance then completes
			// construction with the no-argument "()V" signature.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
		}

		static Delegate cb_onGenerateNotification_Ljava_lang_String_;
		/// <summary>
		/// Creates the JNI-callable delegate once and reuses it; the Register attribute on
		/// OnGenerateNotification names this method as its handler.
		/// </summary>
		static Delegate GetOnGenerateNotification_Ljava_lang_String_Handler ()
		{
			if (cb_onGenerateNotification_Ljava_lang_String_ == null)
				cb_onGenerateNotification_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnGenerateNotification_Ljava_lang_String_);
			return cb_onGenerateNotification_Ljava_lang_String_;
		}

		/// <summary>
		/// Java hands over references it still owns, hence DoNotTransfer; the override's string
		/// goes back to Java as a newly created Java string.
		/// </summary>
		static IntPtr n_OnGenerateNotification_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Solnetra.Notification.AbsNotificationFactory __this = global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.AbsNotificationFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OnGenerateNotification (p0));
		}

		// Called for each push delivered (its JSON): returns the text shown in the status bar, or null to show none.
		[Register ("onGenerateNotification", "(Ljava/lang/String;)Ljava/lang/String;", "GetOnGenerateNotification_Ljava_lang_String_Handler")]
		public abstract string OnGenerateNotification (string p0);
	}

	[global::Android.Runtime.Register ("com/solnetra/notification/SoundType", DoNotGenerateAcw=true)]
	public sealed partial class SoundType : global::Java.Lang.Object {

		/// <summary>
		/// Zero means the field ID has not been looked up yet; after the first lookup only the
		/// field's value is read.
		/// </summary>
		static IntPtr ALWAYS_jfieldId;
		[Register ("ALWAYS")]
		public static global::Com.Solnetra.Notification.SoundType Always {
			get {
				if (ALWAYS_jfieldId == IntPtr.Zero)
					ALWAYS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALWAYS", "Lcom/solnetra/notification/SoundType;");
				// The field is read on every access, and its local reference is handed to the
				// wrapper with TransferLocalRef.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALWAYS_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.SoundType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr DEFAULT_MODE_jfieldId;
		[Register ("DEFAULT_MODE")]
		public static global::Com.Solnetra.Notification.SoundType DefaultMode {
			get {
				if (DEFAULT_MODE_jfieldId == IntPtr.Zero)
					DEFAULT_MODE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_MODE", "Lcom/solnetra/notification/SoundType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEFAULT_MODE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.SoundType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr NO_SOUND_jfieldId;
		[Register ("NO_SOUND")]
		public static global::Com.Solnetra.Notification.SoundType NoSound {
			get {
				if (NO_SOUND_jfieldId == IntPtr.Zero)
					NO_SOUND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_SOUND", "Lcom/solnetra/notification/SoundType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_SOUND_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.SoundType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass looks up the Java class once and caches it in java_class_handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solnetra/notification/SoundType", ref java_class_handle);
			}
		}

		/// <summary>
		/// Wraps an existing Java reference; the type has no other constructor.
		/// </summary>
		internal SoundType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/solnetra/notification/VibrateType", DoNotGenerateAcw=true)]
	public sealed partial class VibrateType : global::Java.Lang.Object {

		/// <summary>
		/// Works like SoundType: field IDs are cached, the field is read on each access, and the
		/// class is cached in java_class_handle.
		/// </summary>
		static IntPtr ALWAYS_jfieldId;
		[Register ("ALWAYS")]
		public static global::Com.Solnetra.Notification.VibrateType Always {
			get {
				if (ALWAYS_jfieldId == IntPtr.Zero)
					ALWAYS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALWAYS", "Lcom/solnetra/notification/VibrateType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALWAYS_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.VibrateType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr DEFAULT_MODE_jfieldId;
		[Register ("DEFAULT_MODE")]
		public static global::Com.Solnetra.Notification.VibrateType DefaultMode {
			get {
				if (DEFAULT_MODE_jfieldId == IntPtr.Zero)
					DEFAULT_MODE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_MODE", "Lcom/solnetra/notification/VibrateType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DEFAULT_MODE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.VibrateType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr NO_VIBRATE_jfieldId;
		[Register ("NO_VIBRATE")]
		public static global::Com.Solnetra.Notification.VibrateType NoVibrate {
			get {
				if (NO_VIBRATE_jfieldId == IntPtr.Zero)
					NO_VIBRATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_VIBRATE", "Lcom/solnetra/notification/VibrateType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_VIBRATE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.VibrateType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solnetra/notification/VibrateType", ref java_class_handle);
			}
		}

		internal VibrateType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
