/*
 * Exposes the Java PushManager class to C# by forwarding its properties and methods over JNI. A
 * call resolves the Java class through class_ref, looks up and caches the field or method ID on
 * first use, packs the arguments into a stack-allocated JValue array, and invokes the Java member,
 * converting strings, lists and maps to and from Java references on the way. Static members call
 * the class directly. Instance members wrap a Java object, such as one returned by GetInstance,
 * and compare GetType() with ThresholdType to choose virtual or non-virtual dispatch. The n_
 * methods and their cached delegates carry calls the other way, from a Java peer into overridable
 * managed members. The two rich-page events share one listener implementor, which is installed
 * through SetRichPageListener on the first subscription and cleared once no handler remains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Solnetra {
	/// <summary>
	///  Class which helps to manage Solnetra API.<br />
	///  Methods sendTags, setLightScreenOnNotification, setSoundNotificationType, setVibrateNotificationType,
	///  showNotification, setColorLED, setEnableLED can be called before onCreate method of any Activity, so they can
	///  be called in Application.onCreate. Other methods are working only when currentActivity != null.
	/// </summary>
	[global::Android.Runtime.Register ("com/solnetra/PushManager", DoNotGenerateAcw=true)]
	public partial class PushManager : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI field ID for the Java static int PUSH_HISTORY_CAPACITY. IntPtr.Zero means it
		/// has not been looked up yet, and both accessors fill it on first use.
		/// </summary>
		static IntPtr PUSH_HISTORY_CAPACITY_jfieldId;

		/// <summary>
		/// Amount of notifications to be stored in the notification history
		/// </summary>
		[Register ("PUSH_HISTORY_CAPACITY")]
		public static int PushHistoryCapacity {
			get {
				// The ID is resolved lazily so the lookup cost is paid once and not on every read.
				// "I" is the JNI type code for int.
				if (PUSH_HISTORY_CAPACITY_jfieldId == IntPtr.Zero)
					PUSH_HISTORY_CAPACITY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PUSH_HISTORY_CAPACITY", "I");
				// Reads the Java static field on every access, so a value written on the Java side
				// or through the setter is seen at once; the managed side keeps no copy.
				return JNIEnv.GetStaticIntField (class_ref, PUSH_HISTORY_CAPACITY_jfieldId);
			}
			set {
				if (PUSH_HISTORY_CAPACITY_jfieldId == IntPtr.Zero)
					PUSH_HISTORY_CAPACITY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PUSH_HISTORY_CAPACITY", "I");
				// Writes straight into the Java static field. Later reads return this value until
				// something else writes the field.
				JNIEnv.SetStaticField (class_ref, PUSH_HISTORY_CAPACITY_jfieldId, value);
			}
		}

		/// <summary>
		/// The full intent action string, while the event constants below are bare names.
		/// </summary>
		[Register ("REGISTER_BROAD_CAST_ACTION")]
		public const string RegisterBroadCastAction = "com.solnetra.REGISTER_BROAD_CAST_ACTION";
		/// <summary>
		/// Constant used while sending broadcast to handle push event in a custom broadcast receiver
		/// </summary>
		[Register ("PUSH_RECEIVE_EVENT")]
		public const string PushReceiveEvent = "PUSH_RECEIVE_EVENT";
		/// <summary>
		/// Constant used while sending broadcast to handle push registration errors in a custom broadcast receiver
		/// </summary>
		[Register ("REGISTER_ERROR_EVENT")]
		public const string RegisterErrorEvent = "REGISTER_ERROR_EVENT";
		/// <summary>
		/// Constant used while sending broadcast to handle push registration in a custom broadcast receiver
		/// </summary>
		[Register ("REGISTER_EVENT")]
		public const string RegisterEvent = "REGISTER_EVENT";
		/// <summary>
		/// Constant used while sending broadcast to handle unregistration errors in a custom broadcast receiver
		/// </summary>
		[Register ("UNREGISTER_ERROR_EVENT")]
		public const string UnregisterErrorEvent = "UNREGISTER_ERROR_EVENT";
		/// <summary>
		/// Constant used while sending broadcast to handle push unregistration in a custom broadcast receiver
		/// </summary>
		[Register ("UNREGISTER_EVENT")]
		public const string UnregisterEvent = "UNREGISTER_EVENT";
		/// <summary>
		/// JNI class handle filled in by FindClass. class_ref passes it by ref, so the lookup
		/// happens only while it is still zero and later calls reuse the stored handle.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field lookup, method lookup and static call in this class goes through this
		/// property, so the Java class is resolved on first use and not when the type loads.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solnetra/PushManager", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class used for non-virtual calls. It is the PushManager class itself, not the
		/// runtime class of the object, so the base Java implementation is the one reached.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared against GetType() in each instance member. When they are equal, the object is
		/// exactly PushManager and a normal virtual call is made. A managed subclass gets a
		/// non-virtual call instead, so the Java method runs and does not loop back into the
		/// managed override.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PushManager); }
		}

		/// <summary>
		/// Wraps an existing Java object handle. transfer says whether this wrapper takes over the
		/// caller's JNI reference or leaves it with the caller.
		/// </summary>
		protected PushManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate the runtime hands to Java as the native implementation of getBadgeNumber. It is
		/// kept in a static field so it is built once and stays referenced while Java can still
		/// call it.
		/// </summary>
		static Delegate cb_getBadgeNumber;
		/// <summary>
		/// The getter's Register attribute names this method. The runtime asks it for the native
		/// entry point when it binds the Java peer of a managed subclass.
		/// </summary>
		static Delegate GetGetBadgeNumberHandler ()
		{
			// CreateDelegate wraps n_GetBadgeNumber so that a managed exception is handled by the
			// runtime instead of unwinding through the JNI frame.
			if (cb_getBadgeNumber == null)
				cb_getBadgeNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBadgeNumber);
			return cb_getBadgeNumber;
		}

		/// <summary>
		/// Entry point called from Java. jnienv is the JNI environment and native__this is the Java
		/// object whose method was invoked.
		/// </summary>
		static int n_GetBadgeNumber (IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed wrapper for the Java object. DoNotTransfer is used
			// because native__this is a local reference owned by the JNI call frame and not by
			// this method.
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so a managed override of BadgeNumber is the
			// value Java receives.
			return __this.BadgeNumber;
		}

		static Delegate cb_setBadgeNumber_I;
		static Delegate GetSetBadgeNumber_IHandler ()
		{
			if (cb_setBadgeNumber_I == null)
				cb_setBadgeNumber_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBadgeNumber_I);
			return cb_setBadgeNumber_I;
		}

		/// <summary>
		/// Same pattern as n_GetBadgeNumber, carrying the int that Java passes into the managed
		/// setter.
		/// </summary>
		static void n_SetBadgeNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BadgeNumber = p0;
		}

		/// <summary>
		/// Method IDs for the instance getter and setter, resolved against class_ref. They are used
		/// only on the virtual-call path.
		/// </summary>
		static IntPtr id_getBadgeNumber;
		static IntPtr id_setBadgeNumber_I;
		/// <summary>
		/// Returns cached on device badge number.<br />
		/// If you update badge by your own manner you <u>MUST</u> reset it by calling setBadgeNumber(0).
		/// </summary>
		public virtual unsafe int BadgeNumber {
			// The name, the JNI signature "()I" (no arguments, int result) and the connector
			// handler together tie this getter to the Java method.
			[Register ("getBadgeNumber", "()I", "GetGetBadgeNumberHandler")]
			get {
				if (id_getBadgeNumber == IntPtr.Zero)
					id_getBadgeNumber = JNIEnv.GetMethodID (class_ref, "getBadgeNumber", "()I");
				// Example: an instance from GetInstance has GetType() == typeof(PushManager), so
				// the cached ID is called virtually. For a managed subclass, the ID is looked up
				// on ThresholdClass on every call and called non-virtually, which reaches the Java
				// method instead of the managed override.
				return GetType () == ThresholdType ?
					JNIEnv.CallIntMethod (Handle, id_getBadgeNumber) :
					JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBadgeNumber", "()I"));
			}
			[Register ("setBadgeNumber", "(I)V", "GetSetBadgeNumber_IHandler")]
			set {
				if (id_setBadgeNumber_I == IntPtr.Zero)
					id_setBadgeNumber_I = JNIEnv.GetMethodID (class_ref, "setBadgeNumber", "(I)V");
				// One JValue per Java parameter, allocated on the stack, so no heap buffer has to
				// be freed. The order must match the "(I)V" signature.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setBadgeNumber_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBadgeNumber", "(I)V"), __args);
			}
		}

		static Delegate cb_getLaunchNotification;
		static Delegate GetGetLaunchNotificationHandler ()
		{
			if (cb_getLaunchNotification == null)
				cb_getLaunchNotification = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLaunchNotification);
			return cb_getLaunchNotification;
		}

		static IntPtr n_GetLaunchNotification (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed result into a new Java string local reference and returns it to
			// the JVM.
			return JNIEnv.NewString (__this.LaunchNotification);
		}

		static IntPtr id_getLaunchNotification;
		/// <summary>
		/// Returns JSON push notification opened by user
		/// </summary>
		public virtual unsafe string LaunchNotification {
			[Register ("getLaunchNotification", "()Ljava/lang/String;", "GetGetLaunchNotificationHandler")]
			get {
				if (id_getLaunchNotification == IntPtr.Zero)
					id_getLaunchNotification = JNIEnv.GetMethodID (class_ref, "getLaunchNotification", "()Ljava/lang/String;");
				// TransferLocalRef lets GetString convert the local reference returned by Java and
				// then release it, so no Java string reference is left behind.
				return GetType () == ThresholdType ?
					JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLaunchNotification), JniHandleOwnership.TransferLocalRef) :
					JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLaunchNotification", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPushHistory;
		static Delegate GetGetPushHistoryHandler ()
		{
			if (cb_getPushHistory == null)
				cb_getPushHistory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPushHistory);
			return cb_getPushHistory;
		}

		static IntPtr n_GetPushHistory (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list into a Java list and returns a local reference to it for
			// the JVM.
			return JavaList<string>.ToLocalJniHandle (__this.PushHistory);
		}

		static IntPtr id_getPushHistory;
		/// <summary>
		/// Returns a list of push notifications that are being displayed on home screen.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<string> PushHistory {
			[Register ("getPushHistory", "()Ljava/util/ArrayList;", "GetGetPushHistoryHandler")]
			get {
				if (id_getPushHistory == IntPtr.Zero)
					id_getPushHistory = JNIEnv.GetMethodID (class_ref, "getPushHistory", "()Ljava/util/ArrayList;");
				// FromJniHandle takes ownership of the returned local reference and exposes the
				// Java ArrayList as an IList of strings.
				return GetType () == ThresholdType ?
					JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getPushHistory), JniHandleOwnership.TransferLocalRef) :
					JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPushHistory", "()Ljava/util/ArrayList;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_addBadgeNumber_I;
		static Delegate GetAddBadgeNumber_IHandler ()
		{
			if (cb_addBadgeNumber_I == null)
				cb_addBadgeNumber_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_AddBadgeNumber_I);
			return cb_addBadgeNumber_I;
		}

		/// <summary>
		/// Forwards Java's addBadgeNumber call, with its int argument, to the overridable managed
		/// method.
		/// </summary>
		static void n_AddBadgeNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AddBadgeNumber (p0);
		}

		static IntPtr id_addBadgeNumber_I;
		/// <summary>
		/// Increments badge counter.
		/// </summary>
		[Register ("addBadgeNumber", "(I)V", "GetAddBadgeNumber_IHandler")]
		public virtual unsafe void AddBadgeNumber (int p0)
		{
			if (id_addBadgeNumber_I == IntPtr.Zero)
				id_addBadgeNumber_I = JNIEnv.GetMethodID (class_ref, "addBadgeNumber", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The non-virtual branch stops a managed override of AddBadgeNumber from being entered
			// again through Java.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_addBadgeNumber_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addBadgeNumber", "(I)V"), __args);
		}

		static Delegate cb_clearLaunchNotification;
		static Delegate GetClearLaunchNotificationHandler ()
		{
			if (cb_clearLaunchNotification == null)
				cb_clearLaunchNotification = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearLaunchNotification);
			return cb_clearLaunchNotification;
		}

		static void n_ClearLaunchNotification (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side clearLaunchNotification call into the managed virtual method.
			__this.ClearLaunchNotification ();
		}

		static IntPtr id_clearLaunchNotification;
		/// <summary>
		/// Clear last launch notification
		/// </summary>
		[Register ("clearLaunchNotification", "()V", "GetClearLaunchNotificationHandler")]
		public virtual unsafe void ClearLaunchNotification ()
		{
			if (id_clearLaunchNotification == IntPtr.Zero)
				id_clearLaunchNotification = JNIEnv.GetMethodID (class_ref, "clearLaunchNotification", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clearLaunchNotification);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearLaunchNotification", "()V"));
		}

		/// <summary>
		/// Static members cache their IDs from GetStaticMethodID. They have no virtual dispatch, so
		/// they need no Threshold check and no callback delegate.
		/// </summary>
		static IntPtr id_clearLocalNotification_Landroid_content_Context_I;
		/// <summary>
		/// Clears the scheduled local notification with specific hash code.
		/// </summary>
		[Register ("clearLocalNotification", "(Landroid/content/Context;I)V", "")]
		public static unsafe void ClearLocalNotification (global::Android.Content.Context p0, int p1)
		{
			if (id_clearLocalNotification_Landroid_content_Context_I == IntPtr.Zero)
				id_clearLocalNotification_Landroid_content_Context_I = JNIEnv.GetStaticMethodID (class_ref, "clearLocalNotification", "(Landroid/content/Context;I)V");
			// The Context and the int go in signature order. The Context wrapper is passed as its
			// Java handle.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Invoked on the class itself, so the call needs no PushManager instance.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_clearLocalNotification_Landroid_content_Context_I, __args);
		}

		static IntPtr id_clearLocalNotifications_Landroid_content_Context_;
		/// <summary>
		/// Clears all scheduled local notifications.
		/// </summary>
		[Register ("clearLocalNotifications", "(Landroid/content/Context;)V", "")]
		public static unsafe void ClearLocalNotifications (global::Android.Content.Context p0)
		{
			if (id_clearLocalNotifications_Landroid_content_Context_ == IntPtr.Zero)
				id_clearLocalNotifications_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "clearLocalNotifications", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same static pattern as ClearLocalNotification, with the Context as the only
			// argument.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_clearLocalNotifications_Landroid_content_Context_, __args);
		}

		static IntPtr id_clearNotificationCenter_Landroid_content_Context_;
		/// <summary>
		/// Clears Solnetra notifications from the notification center
		/// </summary>
		[Register ("clearNotificationCenter", "(Landroid/content/Context;)V", "")]
		public static unsafe void ClearNotificationCenter (global::Android.Content.Context p0)
		{
			if (id_clearNotificationCenter_Landroid_content_Context_ == IntPtr.Zero)
				id_clearNotificationCenter_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "clearNotificationCenter", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Static call taking only the Context. Nothing is returned to managed code.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_clearNotificationCenter_Landroid_content_Context_, __args);
		}

		static Delegate cb_clearPushHistory;
		static Delegate GetClearPushHistoryHandler ()
		{
			if (cb_clearPushHistory == null)
				cb_clearPushHistory = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearPushHistory);
			return cb_clearPushHistory;
		}

		static void n_ClearPushHistory (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side clearPushHistory call into the managed virtual method.
			__this.ClearPushHistory ();
		}

		static IntPtr id_clearPushHistory;
		/// <summary>
		/// Clears the push history.
		/// </summary>
		[Register ("clearPushHistory", "()V", "GetClearPushHistoryHandler")]
		public virtual unsafe void ClearPushHistory ()
		{
			if (id_clearPushHistory == IntPtr.Zero)
				id_clearPushHistory = JNIEnv.GetMethodID (class_ref, "clearPushHistory", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clearPushHistory);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearPushHistory", "()V"));
		}

		static Delegate cb_getCustomData_Landroid_os_Bundle_;
		static Delegate GetGetCustomData_Landroid_os_Bundle_Handler ()
		{
			if (cb_getCustomData_Landroid_os_Bundle_ == null)
				cb_getCustomData_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetCustomData_Landroid_os_Bundle_);
			return cb_getCustomData_Landroid_os_Bundle_;
		}

		static IntPtr n_GetCustomData_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Bundle argument is also a local reference owned by the caller, hence
			// DoNotTransfer.
			global::Android.OS.Bundle p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed string result becomes a Java string local reference for the JVM.
			return JNIEnv.NewString (__this.GetCustomData (p0));
		}

		static IntPtr id_getCustomData_Landroid_os_Bundle_;
		/// <summary>
		/// Returns a value from data dictionary sent from Solnetra.<br />
		/// Example data dictionary might be: {"z": "26558", "u": "http://www.google.com}
		/// Usage:	PushManager.getCustomData(bundle).get("u")
		/// </summary>
		[Register ("getCustomData", "(Landroid/os/Bundle;)Ljava/lang/String;", "GetGetCustomData_Landroid_os_Bundle_Handler")]
		public virtual unsafe string GetCustomData (global::Android.OS.Bundle p0)
		{
			if (id_getCustomData_Landroid_os_Bundle_ == IntPtr.Zero)
				id_getCustomData_Landroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "getCustomData", "(Landroid/os/Bundle;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			string __ret;
			// The signature takes a Bundle and returns a String. GetString converts the returned
			// local reference and releases it.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCustomData_Landroid_os_Bundle_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCustomData", "(Landroid/os/Bundle;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static IntPtr id_getInstance_Landroid_content_Context_;
		/// <summary>
		/// Return instance of PushManager inited with application level context
		/// </summary>
		[Register ("getInstance", "(Landroid/content/Context;)Lcom/solnetra/PushManager;", "")]
		public static unsafe global::Solnetra.PushManager GetInstance (global::Android.Content.Context p0)
		{
			if (id_getInstance_Landroid_content_Context_ == IntPtr.Zero)
				id_getInstance_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "(Landroid/content/Context;)Lcom/solnetra/PushManager;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// GetObject reuses the managed wrapper already registered for this Java object when
			// one exists. Otherwise it builds a PushManager around the handle. TransferLocalRef
			// hands it the returned local reference.
			return global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_getPushToken_Landroid_content_Context_;
		/// <summary>
		/// Returns cached GCM token
		/// </summary>
		[Register ("getPushToken", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetPushToken (global::Android.Content.Context p0)
		{
			if (id_getPushToken_Landroid_content_Context_ == IntPtr.Zero)
				id_getPushToken_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getPushToken", "(Landroid/content/Context;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The returned Java string is converted, and its local reference is released by
			// GetString.
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getPushToken_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_getSolnetraHWID_Landroid_content_Context_;
		/// <summary>
		/// Return Hardware ID for the device. It is used to track unique devices.
		/// </summary>
		[Register ("getSolnetraHWID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetSolnetraHWID (global::Android.Content.Context p0)
		{
			if (id_getSolnetraHWID_Landroid_content_Context_ == IntPtr.Zero)
				id_getSolnetraHWID_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getSolnetraHWID", "(Landroid/content/Context;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same conversion as GetPushToken: one Context argument in, one Java string out.
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getSolnetraHWID_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_getTagsAsync_Landroid_content_Context_Lcom_solnetra_PushManager_GetTagsListener_;
		/// <summary>
		/// Loads tags previously set by the application if tags are not available immediately,
		///  e.g. when registration hasn't completed yet.
		/// </summary>
		[Register ("getTagsAsync", "(Landroid/content/Context;Lcom/solnetra/PushManager$GetTagsListener;)V", "")]
		public static unsafe void GetTagsAsync (global::Android.Content.Context p0, global::Solnetra.PushManager.IGetTagsListener p1)
		{
			if (id_getTagsAsync_Landroid_content_Context_Lcom_solnetra_PushManager_GetTagsListener_ == IntPtr.Zero)
				id_getTagsAsync_Landroid_content_Context_Lcom_solnetra_PushManager_GetTagsListener_ = JNIEnv.GetStaticMethodID (class_ref, "getTagsAsync", "(Landroid/content/Context;Lcom/solnetra/PushManager$GetTagsListener;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// The listener crosses as its Java handle, so Java can later call its onTagsReceived
			// or onError method on that same object.
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_getTagsAsync_Landroid_content_Context_Lcom_solnetra_PushManager_GetTagsListener_, __args);
		}

		static IntPtr id_incrementalTag_Ljava_lang_Integer_;
		/// <summary>
		/// Helper function to generate a set of tags that modify a tag with specific value
		/// </summary>
		[Register ("incrementalTag", "(Ljava/lang/Integer;)Ljava/util/Map;", "")]
		public static unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> IncrementalTag (global::Java.Lang.Integer p0)
		{
			if (id_incrementalTag_Ljava_lang_Integer_ == IntPtr.Zero)
				id_incrementalTag_Ljava_lang_Integer_ = JNIEnv.GetStaticMethodID (class_ref, "incrementalTag", "(Ljava/lang/Integer;)Ljava/util/Map;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The returned java.util.Map is exposed as a string-keyed dictionary of Java objects.
			// This is the same value type that SendTags accepts.
			return JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (JNIEnv.CallStaticObjectMethod  (class_ref, id_incrementalTag_Ljava_lang_Integer_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_initializePushManager_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Initializes and starts push manager. Invoked by the {@link SolnetraApplication}
		/// </summary>
		[Register ("initializePushManager", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void InitializePushManager (global::Android.Content.Context p0, string p1, string p2)
		{
			if (id_initializePushManager_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_initializePushManager_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "initializePushManager", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V");
			// Both managed strings become Java string local references before the call. They are
			// created ahead of the try because the finally block deletes them.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				JNIEnv.CallStaticVoidMethod  (class_ref, id_initializePushManager_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_, __args);
			} finally {
				// The local references are freed in finally so they are released even if the Java
				// call throws. The JNI local reference table has a limited size.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		static IntPtr id_isNotificationEnabled_Landroid_content_Context_;
		/// <summary>
		/// Returns whether push notifications are enabled or not. This value is managed by the SDK.
		/// </summary>
		[Register ("isNotificationEnabled", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsNotificationEnabled (global::Android.Content.Context p0)
		{
			if (id_isNotificationEnabled_Landroid_content_Context_ == IntPtr.Zero)
				id_isNotificationEnabled_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "isNotificationEnabled", "(Landroid/content/Context;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The Java boolean ("Z" in the signature) comes back as a C# bool.
			return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isNotificationEnabled_Landroid_content_Context_, __args);
		}

		static Delegate cb_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_;
		static Delegate GetMergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_Handler ()
		{
			if (cb_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_ == null)
				cb_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_MergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_);
			return cb_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_;
		}

		static void n_MergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, IntPtr native_p3)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java strings are converted to managed strings without taking over the caller's
			// references.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// GetObject on the callback handle yields either the original managed callback or an
			// IMergeUserCallbackInvoker wrapping a Java implementation.
			global::Solnetra.PushManager.IMergeUserCallback p3 = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IMergeUserCallback> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.MergeUserId (p0, p1, p2, p3);
		}

		static IntPtr id_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_;
		/// <summary>
		///  Merges unique identifiers using callback. Status code of operation 
		///  @param oldUserId - previous user id
		///  @param newUserId - new user id. If no new user id provided, device is detached from old user id
		///  @param keepTags - if you specify this flag to true, then tags provided before merge will be sent after merge operation completed
		///  
		/// </summary>
		[Register ("mergeUserId", "(Ljava/lang/String;Ljava/lang/String;ZLcom/solnetra/PushManager$MergeUserCallback;)V", "GetMergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_Handler")]
		public virtual unsafe void MergeUserId (string p0, string p1, bool p2, global::Solnetra.PushManager.IMergeUserCallback p3)
		{
			if (id_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_ == IntPtr.Zero)
				id_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_ = JNIEnv.GetMethodID (class_ref, "mergeUserId", "(Ljava/lang/String;Ljava/lang/String;ZLcom/solnetra/PushManager$MergeUserCallback;)V");
			// Only the two strings need new local references. The bool and the callback are passed
			// as a value and a handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// The bool goes in as a JNI jboolean, matching the Z in the signature.
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// Same dispatch choice as the other instance members, made while the string
				// references are still alive inside the try.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_mergeUserId_Ljava_lang_String_Ljava_lang_String_ZLcom_solnetra_PushManager_MergeUserCallback_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "mergeUserId", "(Ljava/lang/String;Ljava/lang/String;ZLcom/solnetra/PushManager$MergeUserCallback;)V"), __args);
			} finally {
				// Deleting in finally releases both Java strings even if mergeUserId throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_onStartup_Landroid_content_Context_;
		static Delegate GetOnStartup_Landroid_content_Context_Handler ()
		{
			if (cb_onStartup_Landroid_content_Context_ == null)
				cb_onStartup_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnStartup_Landroid_content_Context_);
			return cb_onStartup_Landroid_content_Context_;
		}

		static void n_OnStartup_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Context argument is wrapped without taking over the caller's reference before it
			// is handed to the virtual method.
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.OnStartup (context);
		}

		static IntPtr id_onStartup_Landroid_content_Context_;
		/// <summary>
		/// Restarts push manager that was stopped before
		/// </summary>
		[Register ("onStartup", "(Landroid/content/Context;)V", "GetOnStartup_Landroid_content_Context_Handler")]
		public virtual unsafe void OnStartup (global::Android.Content.Context context)
		{
			if (id_onStartup_Landroid_content_Context_ == IntPtr.Zero)
				id_onStartup_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "onStartup", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (context);
			// A managed subclass overriding OnStartup takes the non-virtual branch, so the Java
			// onStartup still runs.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onStartup_Landroid_content_Context_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onStartup", "(Landroid/content/Context;)V"), __args);
		}

		static Delegate cb_registerForPushNotifications;
		static Delegate GetRegisterForPushNotificationsHandler ()
		{
			if (cb_registerForPushNotifications == null)
				cb_registerForPushNotifications = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RegisterForPushNotifications);
			return cb_registerForPushNotifications;
		}

		static void n_RegisterForPushNotifications (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side registerForPushNotifications call into the managed virtual
			// method.
			__this.RegisterForPushNotifications ();
		}

		static IntPtr id_registerForPushNotifications;
		/// <summary>
		/// Register for native messaging and posts registration in Solnetra Control Panel.
		/// Use {@link PushManager#onStartup} when you don't need to register for GCM messages.
		/// </summary>
		[Register ("registerForPushNotifications", "()V", "GetRegisterForPushNotificationsHandler")]
		public virtual unsafe void RegisterForPushNotifications ()
		{
			if (id_registerForPushNotifications == IntPtr.Zero)
				id_registerForPushNotifications = JNIEnv.GetMethodID (class_ref, "registerForPushNotifications", "()V");
			// Takes no arguments, so no JValue array is built. Only the dispatch choice remains.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_registerForPushNotifications);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerForPushNotifications", "()V"));
		}

		static IntPtr id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_I;
		/// <summary>
		/// Schedules a push notification to be delivered on a local device that has EltaTra installed.
		/// </summary>
		[Register ("scheduleLocalNotification", "(Landroid/content/Context;Ljava/lang/String;Landroid/os/Bundle;I)I", "")]
		public static unsafe int ScheduleLocalNotification (global::Android.Content.Context p0, string p1, global::Android.OS.Bundle p2, int p3)
		{
			if (id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_I == IntPtr.Zero)
				id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_I = JNIEnv.GetStaticMethodID (class_ref, "scheduleLocalNotification", "(Landroid/content/Context;Ljava/lang/String;Landroid/os/Bundle;I)I");
			// Only the string needs a temporary local reference. The Context and the Bundle are
			// already Java objects passed by handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// __ret is captured inside the try, so the finally block frees the string
				// reference before the value is returned.
				int __ret =  JNIEnv.CallStaticIntMethod  (class_ref, id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_I, __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static IntPtr id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_I;
		/// <summary>
		/// Schedules a push notification to be delivered on a local device that has EltaTra installed.
		/// </summary>
		[Register ("scheduleLocalNotification", "(Landroid/content/Context;Ljava/lang/String;I)I", "")]
		public static unsafe int ScheduleLocalNotification (global::Android.Content.Context p0, string p1, int p2)
		{
			if (id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_I == IntPtr.Zero)
				id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "scheduleLocalNotification", "(Landroid/content/Context;Ljava/lang/String;I)I");
			// Same as the Bundle overload, with one fewer JNI argument and the signature
			// "(Landroid/content/Context;Ljava/lang/String;I)I".
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				int __ret =  JNIEnv.CallStaticIntMethod  (class_ref, id_scheduleLocalNotification_Landroid_content_Context_Ljava_lang_String_I, __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static IntPtr id_sendTags_Landroid_content_Context_Ljava_util_Map_Lcom_solnetra_SendPushTagsCallBack_;
		/// <summary>
		/// Sets tags (some values related to user like login, etc) that are posted to Solnetra.
		/// Why should you use it:
		///  - push notifications can be personalized based on them (e.g. send offers to specific user only)
		///  - analytical info: it is shown in Solnetra Users section
		/// </summary>
		[Register ("sendTags", "(Landroid/content/Context;Ljava/util/Map;Lcom/solnetra/SendPushTagsCallBack;)V", "")]
		public static unsafe void SendTags (global::Android.Content.Context p0, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p1, global::Solnetra.ISendPushTagsCallBack p2)
		{
			if (id_sendTags_Landroid_content_Context_Ljava_util_Map_Lcom_solnetra_SendPushTagsCallBack_ == IntPtr.Zero)
				id_sendTags_Landroid_content_Context_Ljava_util_Map_Lcom_solnetra_SendPushTagsCallBack_ = JNIEnv.GetStaticMethodID (class_ref, "sendTags", "(Landroid/content/Context;Ljava/util/Map;Lcom/solnetra/SendPushTagsCallBack;)V");
			// The managed dictionary is converted into a Java map local reference for the duration
			// of the call. Its values must already be Java objects, so a number has to be wrapped
			// first, for example as Java.Lang.Integer.
			IntPtr native_p1 = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// The callback goes in as its Java handle.
				__args [2] = new JValue (p2);
				JNIEnv.CallStaticVoidMethod  (class_ref, id_sendTags_Landroid_content_Context_Ljava_util_Map_Lcom_solnetra_SendPushTagsCallBack_, __args);
			} finally {
				// The temporary Java map is released whether or not sendTags throws.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static IntPtr id_setBeaconBackgroundMode_Landroid_content_Context_Z;
		/// <summary>
		/// The bool is passed through to Java unchanged.
		/// </summary>
		[Register ("setBeaconBackgroundMode", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void SetBeaconBackgroundMode (global::Android.Content.Context p0, bool p1)
		{
			if (id_setBeaconBackgroundMode_Landroid_content_Context_Z == IntPtr.Zero)
				id_setBeaconBackgroundMode_Landroid_content_Context_Z = JNIEnv.GetStaticMethodID (class_ref, "setBeaconBackgroundMode", "(Landroid/content/Context;Z)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Static call with a Context and a jboolean. Nothing is returned.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setBeaconBackgroundMode_Landroid_content_Context_Z, __args);
		}

		static IntPtr id_setColorLED_Landroid_content_Context_I;
		/// <summary>
		/// Set a custom LED color. ALPHA value of ARGB must always be 0.
		/// </summary>
		[Register ("setColorLED", "(Landroid/content/Context;I)V", "")]
		public static unsafe void SetColorLED (global::Android.Content.Context p0, int p1)
		{
			if (id_setColorLED_Landroid_content_Context_I == IntPtr.Zero)
				id_setColorLED_Landroid_content_Context_I = JNIEnv.GetStaticMethodID (class_ref, "setColorLED", "(Landroid/content/Context;I)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// The int is passed through without change. For example, 0x00FF0000 has 0 in its top
			// (alpha) byte, as the summary requires.
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setColorLED_Landroid_content_Context_I, __args);
		}

		static IntPtr id_setEnableLED_Landroid_content_Context_Z;
		/// <summary>
		/// Set LED notifications enabled for Android 4.0 or higher. Default is TRUE
		/// </summary>
		[Register ("setEnableLED", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void SetEnableLED (global::Android.Content.Context p0, bool p1)
		{
			if (id_setEnableLED_Landroid_content_Context_Z == IntPtr.Zero)
				id_setEnableLED_Landroid_content_Context_Z = JNIEnv.GetStaticMethodID (class_ref, "setEnableLED", "(Landroid/content/Context;Z)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Same shape as SetBeaconBackgroundMode: a Context and a bool, passed in signature
			// order.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setEnableLED_Landroid_content_Context_Z, __args);
		}

		static IntPtr id_setLightScreenOnNotification_Landroid_content_Context_Z;
		/// <summary>
		/// Whether {@link android.os.PowerManager.WakeLock} must be acquired when push notification is received
		/// </summary>
		[Register ("setLightScreenOnNotification", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void SetLightScreenOnNotification (global::Android.Content.Context p0, bool p1)
		{
			if (id_setLightScreenOnNotification_Landroid_content_Context_Z == IntPtr.Zero)
				id_setLightScreenOnNotification_Landroid_content_Context_Z = JNIEnv.GetStaticMethodID (class_ref, "setLightScreenOnNotification", "(Landroid/content/Context;Z)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// The flag is forwarded to Java as a jboolean. Nothing is returned.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setLightScreenOnNotification_Landroid_content_Context_Z, __args);
		}

		static IntPtr id_setMultiNotificationMode_Landroid_content_Context_;
		/// <summary>
		/// Use standard Android multiple notification mode.
		///  Each notification will appear in a system tray and may contain sound and vibration.
		///  Cancelling one message won't cancel all other notifications.
		///  Previous mode is overridden.
		/// </summary>
		[Register ("setMultiNotificationMode", "(Landroid/content/Context;)V", "")]
		public static unsafe void SetMultiNotificationMode (global::Android.Content.Context p0)
		{
			if (id_setMultiNotificationMode_Landroid_content_Context_ == IntPtr.Zero)
				id_setMultiNotificationMode_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "setMultiNotificationMode", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Takes only a Context. Whatever mode was set before is replaced on the Java side.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setMultiNotificationMode_Landroid_content_Context_, __args);
		}

		static Delegate cb_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_;
		static Delegate GetSetNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_Handler ()
		{
			if (cb_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_ == null)
				cb_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_);
			return cb_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_;
		}

		static void n_SetNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the factory handle in the managed AbsNotificationFactory binding type before
			// calling the virtual method.
			global::Com.Solnetra.Notification.AbsNotificationFactory p0 = global::Java.Lang.Object.GetObject<global::Com.Solnetra.Notification.AbsNotificationFactory> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetNotificationFactory (p0);
		}

		static IntPtr id_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_;
		/// <summary>
		/// Helps to customize notification that appears in status bar.
		/// Default notifications contain title and message text.
		///  You can override this by using your own notification factory:
		///  PushManager.getInstance(this).setNotificationFactory(new NotificationFactory() {
		///  			@Override
		///  			public Things handleNotification(Bundle extras) {
		///  				return super.handleNotification(extras);
		///  			}
		///  
		///  			@Override
		///  			public void onBackground(Context context, PushBundle pushBundle) {
		///  				super.onBackground(context, pushBundle);
		///  			}
		/// 
		///  			@Override
		///  			public void onForeground(Context context, PushBundle pushBundle) {
		///  				super.onForeground(context, pushBundle);
		///  			}
		///  
		///  			@Override
		///  			public void onOpened(Context context, PushBundle pushBundle) {
		///  				super.onOpened(context, pushBundle);
		///  			}
		///  		}) <br />
		/// <br />
		///  }<br />
		///  )
		/// </summary>
		[Register ("setNotificationFactory", "(Lcom/solnetra/notification/AbsNotificationFactory;)V", "GetSetNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_Handler")]
		public virtual unsafe void SetNotificationFactory (global::Com.Solnetra.Notification.AbsNotificationFactory p0)
		{
			if (id_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_ == IntPtr.Zero)
				id_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_ = JNIEnv.GetMethodID (class_ref, "setNotificationFactory", "(Lcom/solnetra/notification/AbsNotificationFactory;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The factory is passed by handle, so a managed factory needs a Java peer for Java to
			// use it.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setNotificationFactory_Lcom_solnetra_notification_AbsNotificationFactory_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setNotificationFactory", "(Lcom/solnetra/notification/AbsNotificationFactory;)V"), __args);
		}

		static IntPtr id_setNotificationIconBackgroundColor_Landroid_content_Context_I;
		/// <summary>
		/// Sets the background color of a notification icon. This takes effect only if the image doesn't have transparent background
		/// for Android Version 5 and above.
		/// </summary>
		[Register ("setNotificationIconBackgroundColor", "(Landroid/content/Context;I)V", "")]
		public static unsafe void SetNotificationIconBackgroundColor (global::Android.Content.Context p0, int p1)
		{
			if (id_setNotificationIconBackgroundColor_Landroid_content_Context_I == IntPtr.Zero)
				id_setNotificationIconBackgroundColor_Landroid_content_Context_I = JNIEnv.GetStaticMethodID (class_ref, "setNotificationIconBackgroundColor", "(Landroid/content/Context;I)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// The colour int is forwarded as given. It is the same kind of packed int as
			// SetColorLED takes.
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setNotificationIconBackgroundColor_Landroid_content_Context_I, __args);
		}

		static Delegate cb_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_;
		static Delegate GetSetRichPageListener_Lcom_solnetra_PushManager_RichPageListener_Handler ()
		{
			if (cb_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_ == null)
				cb_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRichPageListener_Lcom_solnetra_PushManager_RichPageListener_);
			return cb_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_;
		}

		static void n_SetRichPageListener_Lcom_solnetra_PushManager_RichPageListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject yields the managed listener, or an IRichPageListenerInvoker when the
			// listener is implemented in Java.
			global::Solnetra.PushManager.IRichPageListener p0 = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IRichPageListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetRichPageListener (p0);
		}

		static IntPtr id_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_;
		[Register ("setRichPageListener", "(Lcom/solnetra/PushManager$RichPageListener;)V", "GetSetRichPageListener_Lcom_solnetra_PushManager_RichPageListener_Handler")]
		public virtual unsafe void SetRichPageListener (global::Solnetra.PushManager.IRichPageListener p0)
		{
			// The RichPageAction and RichPageClosed events install their shared implementor
			// through this method, and pass null once both handlers are gone.
			if (id_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_ == IntPtr.Zero)
				id_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_ = JNIEnv.GetMethodID (class_ref, "setRichPageListener", "(Lcom/solnetra/PushManager$RichPageListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setRichPageListener_Lcom_solnetra_PushManager_RichPageListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRichPageListener", "(Lcom/solnetra/PushManager$RichPageListener;)V"), __args);
		}

		static IntPtr id_setSimpleNotificationMode_Landroid_content_Context_;
		/// <summary>
		/// Use standard Android single notification mode. Only last notification will appear in a system tray.
		/// Notification is cancelled if it was opened.
		/// Previous notification sound and vibration are played depending on current settings.
		/// Previous mode is overridden.
		/// </summary>
		[Register ("setSimpleNotificationMode", "(Landroid/content/Context;)V", "")]
		public static unsafe void SetSimpleNotificationMode (global::Android.Content.Context p0)
		{
			if (id_setSimpleNotificationMode_Landroid_content_Context_ == IntPtr.Zero)
				id_setSimpleNotificationMode_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "setSimpleNotificationMode", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Takes only a Context. It is the counterpart of SetMultiNotificationMode.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setSimpleNotificationMode_Landroid_content_Context_, __args);
		}

		static IntPtr id_setSoundNotificationType_Landroid_content_Context_Lcom_solnetra_notification_SoundType_;
		/// <summary>
		/// Sets sound notification type for this push.<br />
		/// Set Sound notification type according to the {@link SoundType} parameter passed.
		/// </summary>
		[Register ("setSoundNotificationType", "(Landroid/content/Context;Lcom/solnetra/notification/SoundType;)V", "")]
		public static unsafe void SetSoundNotificationType (global::Android.Content.Context p0, global::Com.Solnetra.Notification.SoundType p1)
		{
			if (id_setSoundNotificationType_Landroid_content_Context_Lcom_solnetra_notification_SoundType_ == IntPtr.Zero)
				id_setSoundNotificationType_Landroid_content_Context_Lcom_solnetra_notification_SoundType_ = JNIEnv.GetStaticMethodID (class_ref, "setSoundNotificationType", "(Landroid/content/Context;Lcom/solnetra/notification/SoundType;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// The SoundType binding object goes in by its Java handle.
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setSoundNotificationType_Landroid_content_Context_Lcom_solnetra_notification_SoundType_, __args);
		}

		static Delegate cb_setUserId_Landroid_content_Context_Ljava_lang_String_;
		static Delegate GetSetUserId_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_setUserId_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_setUserId_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetUserId_Landroid_content_Context_Ljava_lang_String_);
			return cb_setUserId_Landroid_content_Context_Ljava_lang_String_;
		}

		static void n_SetUserId_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The user ID string is converted without taking over the caller's reference.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetUserId (p0, p1);
		}

		static IntPtr id_setUserId_Landroid_content_Context_Ljava_lang_String_;
		[Register ("setUserId", "(Landroid/content/Context;Ljava/lang/String;)V", "GetSetUserId_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual unsafe void SetUserId (global::Android.Content.Context p0, string p1)
		{
			if (id_setUserId_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserId_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setUserId", "(Landroid/content/Context;Ljava/lang/String;)V");
			// The user ID becomes a Java string local reference that is released in the finally
			// block below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setUserId_Landroid_content_Context_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUserId", "(Landroid/content/Context;Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static IntPtr id_setVibrateNotificationType_Landroid_content_Context_Lcom_solnetra_notification_VibrateType_;
		/// <summary>
		/// Set vibrate notification type for this push<br />
		/// Set Vibration type according to {@link VibrateType} parameter passed.
		/// </summary>
		[Register ("setVibrateNotificationType", "(Landroid/content/Context;Lcom/solnetra/notification/VibrateType;)V", "")]
		public static unsafe void SetVibrateNotificationType (global::Android.Content.Context p0, global::Com.Solnetra.Notification.VibrateType p1)
		{
			if (id_setVibrateNotificationType_Landroid_content_Context_Lcom_solnetra_notification_VibrateType_ == IntPtr.Zero)
				id_setVibrateNotificationType_Landroid_content_Context_Lcom_solnetra_notification_VibrateType_ = JNIEnv.GetStaticMethodID (class_ref, "setVibrateNotificationType", "(Landroid/content/Context;Lcom/solnetra/notification/VibrateType;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// The VibrateType binding object goes in by its Java handle, like SoundType in
			// SetSoundNotificationType.
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setVibrateNotificationType_Landroid_content_Context_Lcom_solnetra_notification_VibrateType_, __args);
		}

		static Delegate cb_startTrackingBeaconPushes;
		static Delegate GetStartTrackingBeaconPushesHandler ()
		{
			if (cb_startTrackingBeaconPushes == null)
				cb_startTrackingBeaconPushes = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartTrackingBeaconPushes);
			return cb_startTrackingBeaconPushes;
		}

		static void n_StartTrackingBeaconPushes (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side startTrackingBeaconPushes call into the managed virtual method.
			__this.StartTrackingBeaconPushes ();
		}

		static IntPtr id_startTrackingBeaconPushes;
		/// <summary>
		/// To enable push beacon tracking, you must add  &lt;service&gt; entry to AndroidManifest.xml as following:
		///  &lt;service android:name="com.solnetra.subscriptions"
		///  				android:exported="false"
		///  				android:enabled="true"
		///  				android:process=":solnetrabeaconpushes"/&gt;
		///  Also you have to add RECEIVE_BOOT_COMPLETED and ACCESS_FINE_LOCATION permissions:
		///  &lt;uses-permission android:name="android.permission.ACCESS_FINE_LOCATION"/&gt;
		///  &lt;uses-permission android:name="android.permission.RECEIVE_BOOT_COMPLETED"/&gt;
		/// </summary>
		[Register ("startTrackingBeaconPushes", "()V", "GetStartTrackingBeaconPushesHandler")]
		public virtual unsafe void StartTrackingBeaconPushes ()
		{
			if (id_startTrackingBeaconPushes == IntPtr.Zero)
				id_startTrackingBeaconPushes = JNIEnv.GetMethodID (class_ref, "startTrackingBeaconPushes", "()V");
			// No arguments, so only the dispatch choice is made.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_startTrackingBeaconPushes);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startTrackingBeaconPushes", "()V"));
		}

		static Delegate cb_startTrackingGeoPushes;
		static Delegate GetStartTrackingGeoPushesHandler ()
		{
			if (cb_startTrackingGeoPushes == null)
				cb_startTrackingGeoPushes = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartTrackingGeoPushes);
			return cb_startTrackingGeoPushes;
		}

		static void n_StartTrackingGeoPushes (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side startTrackingGeoPushes call into the managed instance method, not
			// into the static overload.
			__this.StartTrackingGeoPushes ();
		}

		static IntPtr id_startTrackingGeoPushes;
		/// <summary>
		///  To enable geo tracking, you must add &lt;service&gt; entry to AndroidManifest.xml as following:
		///  &lt;service android:name="com.solnetra.location.LocationServiceGoogleAPI"
		///  				android:exported="false"
		///  				android:enabled="true"/&gt;
		///  
		///  also you have to add ACCESS_COARSE_LOCATION or ACCESS_FINE_LOCATION permissions to enable track a user's location.
		/// </summary>
		[Register ("startTrackingGeoPushes", "()V", "GetStartTrackingGeoPushesHandler")]
		public virtual unsafe void StartTrackingGeoPushes ()
		{
			if (id_startTrackingGeoPushes == IntPtr.Zero)
				id_startTrackingGeoPushes = JNIEnv.GetMethodID (class_ref, "startTrackingGeoPushes", "()V");
			// Instance overload. It is resolved with the signature "()V", so it does not collide
			// with the static Context overload that has the same Java name.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_startTrackingGeoPushes);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startTrackingGeoPushes", "()V"));
		}

		static IntPtr id_startTrackingGeoPushes_Landroid_content_Context_;
		/// <summary>
		/// Starts tracking location and send it to the Solnetra server.
		///  RECEIVE_BOOT_COMPLETED permission must be added to AndroidManifest.xml file to allow continue tracking after device reboot.
		/// </summary>
		[Register ("startTrackingGeoPushes", "(Landroid/content/Context;)V", "")]
		public static unsafe void StartTrackingGeoPushes (global::Android.Content.Context p0)
		{
			// Static overload, kept apart from the instance method by its Context parameter and
			// its own cached ID.
			if (id_startTrackingGeoPushes_Landroid_content_Context_ == IntPtr.Zero)
				id_startTrackingGeoPushes_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "startTrackingGeoPushes", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_startTrackingGeoPushes_Landroid_content_Context_, __args);
		}

		static Delegate cb_stopTrackingBeaconPushes;
		static Delegate GetStopTrackingBeaconPushesHandler ()
		{
			if (cb_stopTrackingBeaconPushes == null)
				cb_stopTrackingBeaconPushes = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopTrackingBeaconPushes);
			return cb_stopTrackingBeaconPushes;
		}

		static void n_StopTrackingBeaconPushes (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side stopTrackingBeaconPushes call into the managed virtual method.
			__this.StopTrackingBeaconPushes ();
		}

		static IntPtr id_stopTrackingBeaconPushes;
		/// <summary>
		/// Stop tracking beacon regions.
		/// </summary>
		[Register ("stopTrackingBeaconPushes", "()V", "GetStopTrackingBeaconPushesHandler")]
		public virtual unsafe void StopTrackingBeaconPushes ()
		{
			if (id_stopTrackingBeaconPushes == IntPtr.Zero)
				id_stopTrackingBeaconPushes = JNIEnv.GetMethodID (class_ref, "stopTrackingBeaconPushes", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_stopTrackingBeaconPushes);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopTrackingBeaconPushes", "()V"));
		}

		static Delegate cb_stopTrackingGeoPushes;
		static Delegate GetStopTrackingGeoPushesHandler ()
		{
			if (cb_stopTrackingGeoPushes == null)
				cb_stopTrackingGeoPushes = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopTrackingGeoPushes);
			return cb_stopTrackingGeoPushes;
		}

		static void n_StopTrackingGeoPushes (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes Java's instance stopTrackingGeoPushes into the managed instance method.
			__this.StopTrackingGeoPushes ();
		}

		static IntPtr id_stopTrackingGeoPushes;
		/// <summary>
		/// Stop tracking location every two hours.
		/// </summary>
		[Register ("stopTrackingGeoPushes", "()V", "GetStopTrackingGeoPushesHandler")]
		public virtual unsafe void StopTrackingGeoPushes ()
		{
			if (id_stopTrackingGeoPushes == IntPtr.Zero)
				id_stopTrackingGeoPushes = JNIEnv.GetMethodID (class_ref, "stopTrackingGeoPushes", "()V");
			// Instance overload with signature "()V", dispatched like the other instance members.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_stopTrackingGeoPushes);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopTrackingGeoPushes", "()V"));
		}

		static IntPtr id_stopTrackingGeoPushes_Landroid_content_Context_;
		/// <summary>
		/// Stops tracking location and send it to the Solnetra server.
		/// </summary>
		[Register ("stopTrackingGeoPushes", "(Landroid/content/Context;)V", "")]
		public static unsafe void StopTrackingGeoPushes (global::Android.Content.Context p0)
		{
			// Static overload with a Context parameter, resolved separately from the instance
			// method with the same Java name.
			if (id_stopTrackingGeoPushes_Landroid_content_Context_ == IntPtr.Zero)
				id_stopTrackingGeoPushes_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "stopTrackingGeoPushes", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_stopTrackingGeoPushes_Landroid_content_Context_, __args);
		}

		static IntPtr id_trackInAppRequest_Landroid_content_Context_Ljava_lang_String_Ljava_math_BigDecimal_Ljava_lang_String_Ljava_util_Date_;
		/// <summary>
		/// Sends in-app purchase event
		///  @param transactionId - the transaction identifier
		///  @param unitPrice - the unit price paid by the buyer for the product
		///  @param productName - the name of the product that the buyer purchased
		///  @param dateUtc - the timestamp, in UTC time zone
		/// </summary>
		[Register ("trackInAppRequest", "(Landroid/content/Context;Ljava/lang/String;Ljava/math/BigDecimal;Ljava/lang/String;Ljava/util/Date;)V", "")]
		public static unsafe void TrackInAppRequest (global::Android.Content.Context p0, string p1, global::Java.Math.BigDecimal p2, string p3, global::Java.Util.Date p4)
		{
			if (id_trackInAppRequest_Landroid_content_Context_Ljava_lang_String_Ljava_math_BigDecimal_Ljava_lang_String_Ljava_util_Date_ == IntPtr.Zero)
				id_trackInAppRequest_Landroid_content_Context_Ljava_lang_String_Ljava_math_BigDecimal_Ljava_lang_String_Ljava_util_Date_ = JNIEnv.GetStaticMethodID (class_ref, "trackInAppRequest", "(Landroid/content/Context;Ljava/lang/String;Ljava/math/BigDecimal;Ljava/lang/String;Ljava/util/Date;)V");
			// Only the two strings need temporary references. The BigDecimal price and the Date
			// are already Java objects.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (p4);
				// Arguments follow the signature order: Context, transaction ID, price, product
				// name, date.
				JNIEnv.CallStaticVoidMethod  (class_ref, id_trackInAppRequest_Landroid_content_Context_Ljava_lang_String_Ljava_math_BigDecimal_Ljava_lang_String_Ljava_util_Date_, __args);
			} finally {
				// Both string references are released even if trackInAppRequest throws.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		static Delegate cb_unregisterForPushNotifications;
		static Delegate GetUnregisterForPushNotificationsHandler ()
		{
			if (cb_unregisterForPushNotifications == null)
				cb_unregisterForPushNotifications = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnregisterForPushNotifications);
			return cb_unregisterForPushNotifications;
		}

		static void n_UnregisterForPushNotifications (IntPtr jnienv, IntPtr native__this)
		{
			global::Solnetra.PushManager __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java-side unregisterForPushNotifications call into the managed virtual
			// method.
			__this.UnregisterForPushNotifications ();
		}

		static IntPtr id_unregisterForPushNotifications;
		/// <summary>
		/// Unregister push notifications registration on device and Solnetra instance
		/// </summary>
		[Register ("unregisterForPushNotifications", "()V", "GetUnregisterForPushNotificationsHandler")]
		public virtual unsafe void UnregisterForPushNotifications ()
		{
			if (id_unregisterForPushNotifications == IntPtr.Zero)
				id_unregisterForPushNotifications = JNIEnv.GetMethodID (class_ref, "unregisterForPushNotifications", "()V");
			// The non-virtual branch lets a managed override of this method reach the Java
			// implementation without recursion.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_unregisterForPushNotifications);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "unregisterForPushNotifications", "()V"));
		}

		/// <summary>
		/// Weak link to the one IRichPageListenerImplementor shared by both rich-page events.
		/// Because it is weak, this field by itself does not keep the implementor alive.
		/// </summary>
		WeakReference weak_implementor_SetRichPageListener;

		public event EventHandler<global::Solnetra.PushManager.RichPageActionEventArgs> RichPageAction {
			add {
				// EventHelper reuses the implementor held by the weak reference if it is still
				// alive. Otherwise it creates one with __CreateIRichPageListenerImplementor and
				// registers it through SetRichPageListener. It then chains the handler onto
				// OnRichPageActionHandler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Solnetra.PushManager.IRichPageListener, global::Solnetra.PushManager.IRichPageListenerImplementor> (
						ref weak_implementor_SetRichPageListener,
						__CreateIRichPageListenerImplementor,
						SetRichPageListener,
						__h => __h.OnRichPageActionHandler += value);
			}
			remove {
				// Unchains the handler. When __IsEmpty reports that both handler fields are null,
				// the Java listener is cleared with SetRichPageListener(null).
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Solnetra.PushManager.IRichPageListener, global::Solnetra.PushManager.IRichPageListenerImplementor> (
						ref weak_implementor_SetRichPageListener,
						global::Solnetra.PushManager.IRichPageListenerImplementor.__IsEmpty,
						__v => SetRichPageListener (null),
						__h => __h.OnRichPageActionHandler -= value);
			}
		}

		public event EventHandler RichPageClosed {
			add {
				// Shares the implementor with RichPageAction. Subscribing here after
				// RichPageAction adds a handler to the existing listener instead of registering a
				// second one.
				global::Java.Interop.EventHelper.AddEventHandler<global::Solnetra.PushManager.IRichPageListener, global::Solnetra.PushManager.IRichPageListenerImplementor> (
						ref weak_implementor_SetRichPageListener,
						__CreateIRichPageListenerImplementor,
						SetRichPageListener,
						__h => __h.OnRichPageClosedHandler += value);
			}
			remove {
				// Removing this handler clears the Java listener only if RichPageAction has no
				// handlers left either.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Solnetra.PushManager.IRichPageListener, global::Solnetra.PushManager.IRichPageListenerImplementor> (
						ref weak_implementor_SetRichPageListener,
						global::Solnetra.PushManager.IRichPageListenerImplementor.__IsEmpty,
						__v => SetRichPageListener (null),
						__h => __h.OnRichPageClosedHandler -= value);
			}
		}

		global::Solnetra.PushManager.IRichPageListenerImplementor __CreateIRichPageListenerImplementor ()
		{
			// Passes this PushManager as the sender, so event handlers receive the manager that
			// raised the event.
			return new global::Solnetra.PushManager.IRichPageListenerImplementor (this);
		}

		/// <summary>
		///  Interface interested in querying tags and that receives notifications upon response 
		/// </summary>
		[Register ("com/solnetra/PushManager$GetTagsListener", "", "Solnetra.PushManager/IGetTagsListenerInvoker")]
		public partial interface IGetTagsListener : IJavaObject {

			/// <summary>
			/// The connector string names the handler method and the invoker type that supplies it
			/// when a managed class implements this interface.
			/// </summary>
			[Register ("onError", "(Ljava/lang/Exception;)V", "GetOnError_Ljava_lang_Exception_Handler:Solnetra.PushManager/IGetTagsListenerInvoker, EltaTra")]
			void OnError (global::Java.Lang.Exception p0);

			[Register ("onTagsReceived", "(Ljava/util/Map;)V", "GetOnTagsReceived_Ljava_util_Map_Handler:Solnetra.PushManager/IGetTagsListenerInvoker, EltaTra")]
			void OnTagsReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0);

		}

		/// <summary>
		/// Managed view of a Java object that implements GetTagsListener. It is used when such an
		/// object reaches C# without an existing managed wrapper. DoNotGenerateAcw marks the Java
		/// type as already existing, so no Java wrapper class is made for it.
		/// </summary>
		[global::Android.Runtime.Register ("com/solnetra/PushManager$GetTagsListener", DoNotGenerateAcw=true)]
		internal class IGetTagsListenerInvoker : global::Java.Lang.Object, IGetTagsListener {

			/// <summary>
			/// Global reference to the wrapped object's actual Java class. It is owned by this
			/// instance and released in Dispose. Unlike the static java_class_ref, it can be a
			/// concrete implementing class.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// The interface class, resolved when the type initialises. It is used only by Validate
			/// for the instance-of check.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/solnetra/PushManager$GetTagsListener");

			/// <summary>
			/// Method lookups use the runtime class of the wrapped object, which is why the method
			/// IDs below are instance fields and not static.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IGetTagsListenerInvoker); }
			}

			public static IGetTagsListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				// Returns the registered managed peer when one exists, otherwise a wrapper for the
				// handle.
				return global::Java.Lang.Object.GetObject<IGetTagsListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs inside the base-constructor argument, so a handle of the wrong type is
				// rejected before any wrapper state exists. The exception names the actual class
				// of the object.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.solnetra.PushManager.GetTagsListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the global class reference before the base class releases the object
				// handle. Zeroing it makes a second Dispose skip the delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IGetTagsListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Gets the object's class as a local reference, promotes it to a global one that
				// outlives this native frame, then frees the local reference.
				IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}


			static Delegate cb_onError_Ljava_lang_Exception_;
			static Delegate GetOnError_Ljava_lang_Exception_Handler ()
			{
				if (cb_onError_Ljava_lang_Exception_ == null)
					cb_onError_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Ljava_lang_Exception_);
				return cb_onError_Ljava_lang_Exception_;
			}

			static void n_OnError_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// Runs when Java calls onError on a managed implementation. It finds that managed
				// object and forwards the wrapped exception.
				global::Solnetra.PushManager.IGetTagsListener __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IGetTagsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnError (p0);
			}

			IntPtr id_onError_Ljava_lang_Exception_;
			public unsafe void OnError (global::Java.Lang.Exception p0)
			{
				// The method ID is cached per instance, against the concrete class in class_ref.
				if (id_onError_Ljava_lang_Exception_ == IntPtr.Zero)
					id_onError_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onError", "(Ljava/lang/Exception;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Only a virtual call is made. The invoker wraps Java implementations, so there is
				// no managed override to bypass.
				JNIEnv.CallVoidMethod (Handle, id_onError_Ljava_lang_Exception_, __args);
			}

			static Delegate cb_onTagsReceived_Ljava_util_Map_;
			static Delegate GetOnTagsReceived_Ljava_util_Map_Handler ()
			{
				if (cb_onTagsReceived_Ljava_util_Map_ == null)
					cb_onTagsReceived_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnTagsReceived_Ljava_util_Map_);
				return cb_onTagsReceived_Ljava_util_Map_;
			}

			static void n_OnTagsReceived_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Solnetra.PushManager.IGetTagsListener __this = global::Java.Lang.Object.GetObject<global::Solnetra.PushManager.IGetTagsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the incoming Java map without taking over the caller's reference.
				global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0 = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnTagsReceived (p0);
			}

			IntPtr id_onTagsReceived_Ljava_util_Map_;
			public unsafe void OnTagsReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
			{
				if (id_onTagsReceived_Ljava_util_Map_ == IntPtr.Zero)
					id_onTagsReceived_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onTagsReceived", "(Ljava/util/Map;)V");
				// The managed dictionary becomes a temporary Java map local reference, which is
				// released once the call returns.
				IntPtr native_p0 = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (Handle, id_onTagsReceived_Ljava_util_Map_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

		}

		/// <summary>
		/// Event data for a GetTagsListener error. P0 holds the Java exception exactly as received.
		/// </summary>
		public class ErrorEventArgs : global::System.EventArgs {
			public ErrorEventArgs (global::Java.Lang.Exception p0)
			{
				this.p0 = p0;
			}

			global::Java.Lang.Exception p0;
			public global::Java.Lang.Exception P0 {
				get { return p0; }
			}
		}


		/// <summary>
		/// Event data for received tags. P0 is the dictionary passed to OnTagsReceived.
		/// </summary>
		public class TagsReceivedEventArgs : global::System.EventArgs {
			public TagsReceivedEventArgs (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
			{
				this.p0 = p0;
			}

			global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0;
			public global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> P0 {
				get { return p0; }
			}
		}
	}
}
