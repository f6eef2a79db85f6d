// Stand-in for Mono.Android's JNI layer (JNIEnv, JValue, JNINativeWrapper, EventHelper): a handle table of stand-in Java objects and classes, calls dispatched by name and signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	[StructLayout (LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset (0)] internal bool z;
		[FieldOffset (0)] internal int i;
		[FieldOffset (0)] internal long j;
		[FieldOffset (0)] internal IntPtr l;

		public JValue (bool value) { this = default; z = value; }
		public JValue (int value) { this = default; i = value; }
		public JValue (IntPtr value) { this = default; l = value; }
		public JValue (IJavaObject value) { this = default; l = value == null ? IntPtr.Zero : value.Handle; }
	}

	// The real wrapper adds exception marshalling at the JNI boundary; here Java and managed code share one stack.
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	// Java-side objects are plain .NET objects: string (java.lang.String), List<object> (ArrayList),
	// Dictionary<object, object> (HashMap), stand-in Java classes of this assembly marked [Register ("java/name")],
	// and managed-born peers (IJavaObject), which are their own Java object.
	public static unsafe class JNIEnv
	{
		sealed class JClass { public string Name; public Type Type; }
		sealed class JMember { public JClass Class; public string Name, Sig; public bool Static; }

		static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<string, JClass> classes = new Dictionary<string, JClass> ();
		static readonly Dictionary<string, IntPtr> ids = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<string, Delegate> connectors = new Dictionary<string, Delegate> ();
		static Dictionary<string, Type> javaTypes;
		static long last;

		internal static IntPtr NewRef (object target)
		{
			if (target == null)
				return IntPtr.Zero;
			lock (refs) {
				refs [(IntPtr) (++last)] = target;
				return (IntPtr) last;
			}
		}

		internal static object Target (IntPtr handle)
		{
			lock (refs)
				return handle == IntPtr.Zero ? null : refs [handle];
		}

		internal static object ToJava (object value) => value is IJavaObject o ? Target (o.Handle) : value;
		internal static T FromJava<T> (object value) => value == null ? default : value is T t ? t : (T) Java.Lang.Object.Peer (NewRef (value), JniHandleOwnership.TransferLocalRef, typeof (T));

		public static IntPtr NewGlobalRef (IntPtr jobject) => NewRef (Target (jobject));
		public static void DeleteLocalRef (IntPtr jobject) { lock (refs) refs.Remove (jobject); }
		public static void DeleteGlobalRef (IntPtr jobject) => DeleteLocalRef (jobject);

		public static IntPtr NewString (string text) => NewRef (text);
		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var text = (string) Target (value);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteLocalRef (value);
			return text;
		}

		static JClass Class (string name)
		{
			lock (classes) {
				javaTypes ??= typeof (JNIEnv).Assembly.GetTypes ()
					.Where (t => !typeof (IJavaObject).IsAssignableFrom (t) && t.GetCustomAttribute<RegisterAttribute> (false) != null)
					.ToDictionary (t => t.GetCustomAttribute<RegisterAttribute> (false).Name);
				// An unknown name still gets a class entry, with a null Type, so FindClass never
				// fails here, while a real lookup of a class that does not exist fails with an
				// error.
				if (!classes.TryGetValue (name, out var c))
					classes [name] = c = new JClass { Name = name, Type = javaTypes.GetValueOrDefault (name) };
				return c;
			}
		}

		static IEnumerable<Type> Chain (Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
				yield return t;
			foreach (var i in type.GetInterfaces ())
				yield return i;
		}

		static IEnumerable<string> Names (Type type) => Chain (type).Select (t => t.GetCustomAttribute<RegisterAttribute> (false)?.Name).Where (n => n != null);

		static string ClassName (object o) => o switch {
			string => "java/lang/String",
			JClass => "java/lang/Class",
			List<object> => "java/util/ArrayList",
			Dictionary<object, object> => "java/util/HashMap",
			_ => Names (o.GetType ()).FirstOrDefault () ?? "java/lang/Object",
		};

		public static IntPtr FindClass (string classname) => NewRef (Class (classname));
		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle) =>
			cachedJniClassHandle != IntPtr.Zero ? cachedJniClassHandle : (cachedJniClassHandle = FindClass (classname));
		public static IntPtr GetObjectClass (IntPtr jobject) => FindClass (ClassName (Target (jobject)));
		public static string GetClassNameFromInstance (IntPtr jobject) => ClassName (Target (jobject)).Replace ('/', '.');
		public static bool IsInstanceOf (IntPtr jobject, IntPtr jclass)
		{
			var o = Target (jobject);
			var name = ((JClass) Target (jclass)).Name;
			return ClassName (o) == name || Names (o.GetType ()).Contains (name);
		}

		// A managed-born peer is its own Java object: its Handle is made on first use, so there is nothing to create here.
		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature) => IntPtr.Zero;
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature) { }

		static IntPtr Id (IntPtr jclass, string name, string sig, bool isStatic)
		{
			var c = (JClass) Target (jclass);
			var key = c.Name + "." + name + sig + isStatic;
			lock (ids) {
				if (!ids.TryGetValue (key, out var id))
					ids [key] = id = NewRef (new JMember { Class = c, Name = name, Sig = sig, Static = isStatic });
				return id;
			}
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => Id (kls, name, signature, false);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => Id (kls, name, signature, true);
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => Id (kls, name, signature, true);

		static FieldInfo Field (IntPtr jfieldID)
		{
			var f = (JMember) Target (jfieldID);
			return f.Class.Type.GetField (f.Name);
		}

		public static int GetStaticIntField (IntPtr jclass, IntPtr jfieldID) => (int) Field (jfieldID).GetValue (null);
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => NewRef (Field (jfieldID).GetValue (null));
		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, int val) => Field (jfieldID).SetValue (null, val);

		// Argument kinds of a JNI signature: I, Z, J, ... for primitives, L or [ for objects.
		static List<char> Params (string sig)
		{
			var kinds = new List<char> ();
			for (int n = 1; sig [n] != ')'; n++) {
				kinds.Add (sig [n]);
				while (sig [n] == '[')
					n++;
				if (sig [n] == 'L')
					n = sig.IndexOf (';', n);
			}
			return kinds;
		}

		static bool IsObject (char kind) => kind == 'L' || kind == '[';

		static object Call (IntPtr self, IntPtr jmethod, JValue* args)
		{
			var m = (JMember) Target (jmethod);
			var kinds = Params (m.Sig);
			var a = new object [kinds.Count];
			// Only boolean, int and long arguments are read as primitives here. Any other kind,
			// such as float or double, is taken as an object handle, while JNI reads each kind
			// from its own JValue field.
			for (int n = 0; n < a.Length; n++)
				a [n] = kinds [n] switch { 'Z' => args [n].z, 'I' => args [n].i, 'J' => args [n].j, _ => Target (args [n].l) };
			return Invoke (m.Static ? null : Target (self), m.Class.Type, m.Name, m.Sig, a);
		}

		// Runs a Java method: on a managed peer through its [Register] connector, else on the stand-in Java class.
		internal static object Invoke (object self, Type type, string name, string sig, params object [] args)
		{
			if (self is IJavaObject peer)
				return CallPeer (peer, name, sig, args);
			// The method is chosen only by name, by whether it is static and by parameter count.
			// Overloads with the same number of parameters therefore resolve to the first one
			// reflection returns, while JNI binds the exact signature that was looked up.
			var method = (self?.GetType () ?? type).GetMethods ()
				.First (m => m.Name == name && m.IsStatic == (self == null) && m.GetParameters ().Length == args.Length);
			return method.Invoke (self, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static object CallPeer (IJavaObject peer, string name, string sig, object [] args)
		{
			var handler = Connector (peer.GetType (), name, sig);
			var kinds = Params (sig);
			var a = new object [args.Length + 2];
			// The JNIEnv pointer handed to the connector is always zero here, while a real native
			// call passes the calling thread's JNIEnv as this first argument.
			a [0] = IntPtr.Zero;
			a [1] = peer.Handle;
			for (int n = 0; n < args.Length; n++)
				a [n + 2] = IsObject (kinds [n]) ? NewRef (args [n]) : args [n];
			try {
				var r = handler.Method.Invoke (handler.Target, BindingFlags.DoNotWrapExceptions, null, a, null);
				if (!IsObject (sig [sig.IndexOf (')') + 1]))
					return r;
				var o = Target ((IntPtr) r);
				DeleteLocalRef ((IntPtr) r);
				return o;
			} finally {
				for (int n = 0; n < args.Length; n++)
					if (IsObject (kinds [n]))
						DeleteLocalRef ((IntPtr) a [n + 2]);
			}
		}

		// "GetXHandler:Ns.Type/Nested, Assembly" names the type holding the handler; without it, the declaring type does.
		static Delegate Connector (Type type, string name, string sig)
		{
			var key = type.AssemblyQualifiedName + " " + name + sig;
			lock (connectors) {
				if (connectors.TryGetValue (key, out var d))
					return d;
				foreach (var t in Chain (type))
					foreach (var m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var r = m.GetCustomAttribute<RegisterAttribute> (false);
						if (r == null || r.Name != name || r.Signature != sig)
							continue;
						var parts = r.Connector.Split (':');
						var holder = parts.Length > 1 ? Type.GetType (parts [1].Replace ('/', '+'), true) : t;
						var get = holder.GetMethod (parts [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
						return connectors [key] = (Delegate) get.Invoke (null, null);
					}
			}
			throw new MissingMethodException (type.FullName, name + sig);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => Call (jobject, jmethod, null);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Call (jobject, jmethod, parms);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => (int) Call (jobject, jmethod, null);
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => NewRef (Call (jobject, jmethod, null));
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => NewRef (Call (jobject, jmethod, parms));
		/// <summary>
		/// The class argument is ignored, so nonvirtual calls dispatch on the object's own type
		/// like virtual ones, while JNI's nonvirtual calls run the implementation of the class they
		/// are given.
		/// </summary>
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Call (jobject, jmethod, null);
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Call (jobject, jmethod, parms);
		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (int) Call (jobject, jmethod, null);
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => NewRef (Call (jobject, jmethod, null));
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => NewRef (Call (jobject, jmethod, parms));
		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => Call (jclass, jmethod, parms);
		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => (int) Call (jclass, jmethod, parms);
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => (bool) Call (jclass, jmethod, parms);
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => NewRef (Call (jclass, jmethod, parms));
	}
}

namespace Java.Interop
{
	// One implementor carries all the event handlers of a listener; the Java listener is cleared once it has none.
	public static class EventHelper
	{
		public static void AddEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var impl = implementor?.Target as TImplementor;
			if (impl == null) {
				impl = creator ();
				implementor = new WeakReference (impl);
				setListener (impl);
			}
			add (impl);
		}

		public static void RemoveEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var impl = implementor?.Target as TImplementor;
			if (impl == null)
				return;
			remove (impl);
			if (empty (impl)) {
				unsetListener (impl);
				implementor = null;
				impl.Dispose ();
			}
		}
	}
}
