// Stand-in for Mono.Android's Java interop core: managed peers of Java objects and the java.lang/java.math values the binding passes.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public static class Extensions
	{
		public static TResult JavaCast<TResult> (this IJavaObject instance) where TResult : class, IJavaObject
		{
			return instance as TResult ?? (TResult) Java.Lang.Object.Peer (instance == null ? IntPtr.Zero : instance.Handle, JniHandleOwnership.DoNotTransfer, typeof (TResult));
		}
	}
}

namespace Java.Lang
{
	using Android.Runtime;

	// A managed-born object is its own Java object: its handle points at itself and is made on first use.
	// A peer made from a handle (GetObject, an Invoker, a binding class) holds a global ref to the Java-side object.
	public partial class Object : IJavaObject
	{
		static readonly ConditionalWeakTable<object, IJavaObject> peers = new ConditionalWeakTable<object, IJavaObject> ();
		IntPtr handle;

		public Object () { }
		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return;
			this.handle = transfer == JniHandleOwnership.TransferGlobalRef ? handle : JNIEnv.NewGlobalRef (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
			peers.AddOrUpdate (JNIEnv.Target (this.handle), this);
		}

		public IntPtr Handle {
			get { return handle != IntPtr.Zero ? handle : (handle = JNIEnv.NewRef (this)); }
			protected set { handle = value; }
		}
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => GetType ();

		public void Dispose () { Dispose (true); GC.SuppressFinalize (this); }
		/// <summary>
		/// Does nothing here, so the global ref taken by the handle constructor is never deleted
		/// and Handle stays set; Mono.Android's Dispose releases the Java reference and sets Handle
		/// to IntPtr.Zero.
		/// </summary>
		protected virtual void Dispose (bool disposing) { }

		public override string ToString ()
		{
			var target = handle == IntPtr.Zero ? this : JNIEnv.Target (handle);
			return target == this ? base.ToString () : target?.ToString ();
		}

		public static implicit operator Object (string value) => value == null ? null : new Object (JNIEnv.NewString (value), JniHandleOwnership.TransferLocalRef);

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => (T) Peer (handle, transfer, typeof (T));
		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => (T) Peer (handle, transfer, typeof (T));

		// The managed object for a handle: the object itself when managed-born, else the live peer of that Java object,
		// else a new peer of the type (an interface's Invoker named in its [Register]).
		internal static IJavaObject Peer (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			var target = JNIEnv.Target (handle);
			if (target == null)
				return null;
			var peer = target as IJavaObject;
			if ((peer == null || !type.IsInstanceOfType (peer)) && !(peers.TryGetValue (target, out peer) && type.IsInstanceOfType (peer)))
				peer = null;
			if (peer != null) {
				if (transfer != JniHandleOwnership.DoNotTransfer)
					JNIEnv.DeleteLocalRef (handle);
				return peer;
			}
			if (type.IsInterface)
				type = type.Assembly.GetType (type.GetCustomAttribute<RegisterAttribute> ().Connector.Replace ('/', '+'));
			return (IJavaObject) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle, transfer }, null);
		}
	}

	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public class Exception : System.Exception, IJavaObject
	{
		IntPtr handle;
		public Exception (string message) : base (message) { }
		public IntPtr Handle => handle != IntPtr.Zero ? handle : (handle = JNIEnv.NewRef (this));
		public void Dispose () { }
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Object
	{
		readonly int value;
		public Integer (int value) { this.value = value; }
		public int IntValue () => value;
		public override string ToString () => value.ToString (CultureInfo.InvariantCulture);
	}
}

namespace Java.Math
{
	[Android.Runtime.Register ("java/math/BigDecimal", DoNotGenerateAcw = true)]
	public class BigDecimal : Java.Lang.Object
	{
		internal readonly decimal Value;
		/// <summary>
		/// Holds a System.Decimal, so digits beyond its 28 to 29 significant places are rounded and
		/// larger values throw OverflowException, where java.math.BigDecimal keeps any precision.
		/// </summary>
		public BigDecimal (string val) { Value = decimal.Parse (val, CultureInfo.InvariantCulture); }
		public override string ToString () => Value.ToString (CultureInfo.InvariantCulture);
	}
}
