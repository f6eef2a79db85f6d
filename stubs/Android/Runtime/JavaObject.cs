// Stand-in for Mono.Android's Java interop core: the managed peer of a Java object.
using System;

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
}

namespace Java.Lang
{
	using Android.Runtime;

	public partial class Object : IJavaObject
	{
		public Object () { }
		public Object (IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

		public IntPtr Handle { get; protected set; }
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => GetType ();

		public void Dispose () { Dispose (true); GC.SuppressFinalize (this); }
		protected virtual void Dispose (bool disposing) { }
	}
}
