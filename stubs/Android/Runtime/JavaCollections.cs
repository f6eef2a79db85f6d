// Stand-in for Mono.Android's JavaList<T> and JavaDictionary<K,V>: live managed views of a Java-side list or map, converted by handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList<T> : Java.Lang.Object, IList<T>
	{
		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		List<object> Items => (List<object>) JNIEnv.Target (Handle);

		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList<T> (handle, transfer);
		public static IntPtr ToLocalJniHandle (IList<T> items) =>
			items == null ? IntPtr.Zero : JNIEnv.NewRef (items is JavaList<T> list ? list.Items : items.Select (i => JNIEnv.ToJava (i)).ToList ());

		public T this [int index] { get => JNIEnv.FromJava<T> (Items [index]); set => Items [index] = JNIEnv.ToJava (value); }
		public int Count => Items.Count;
		public bool IsReadOnly => false;
		public void Add (T item) => Items.Add (JNIEnv.ToJava (item));
		public void Clear () => Items.Clear ();
		public bool Contains (T item) => IndexOf (item) >= 0;
		/// <summary>
		/// No null or range checks are made here, so a short array throws IndexOutOfRangeException
		/// only after some items are written, where ICollection&lt;T&gt;.CopyTo checks the array
		/// first and throws ArgumentException.
		/// </summary>
		public void CopyTo (T [] array, int arrayIndex) { foreach (var item in this) array [arrayIndex++] = item; }
		public IEnumerator<T> GetEnumerator () => Items.Select (JNIEnv.FromJava<T>).ToList ().GetEnumerator ();
		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
		public int IndexOf (T item) => Items.IndexOf (JNIEnv.ToJava (item));
		public void Insert (int index, T item) => Items.Insert (index, JNIEnv.ToJava (item));
		public bool Remove (T item) => Items.Remove (JNIEnv.ToJava (item));
		public void RemoveAt (int index) => Items.RemoveAt (index);
	}

	[Register ("java/util/HashMap", DoNotGenerateAcw = true)]
	public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
	{
		public JavaDictionary (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		Dictionary<object, object> Map => (Dictionary<object, object>) JNIEnv.Target (Handle);

		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaDictionary<K, V> (handle, transfer);
		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary) =>
			dictionary == null ? IntPtr.Zero : JNIEnv.NewRef (dictionary is JavaDictionary<K, V> map ? map.Map : dictionary.ToDictionary (p => JNIEnv.ToJava (p.Key), p => JNIEnv.ToJava (p.Value)));

		/// <summary>
		/// A missing key gives default (V) here, where an IDictionary&lt;K,V&gt; indexer,
		/// Mono.Android's JavaDictionary among them, throws KeyNotFoundException.
		/// </summary>
		public V this [K key] { get => TryGetValue (key, out var value) ? value : default; set => Map [JNIEnv.ToJava (key)] = JNIEnv.ToJava (value); }
		public ICollection<K> Keys => Map.Keys.Select (JNIEnv.FromJava<K>).ToList ();
		public ICollection<V> Values => Map.Values.Select (JNIEnv.FromJava<V>).ToList ();
		public int Count => Map.Count;
		public bool IsReadOnly => false;
		public void Add (K key, V value) => Map.Add (JNIEnv.ToJava (key), JNIEnv.ToJava (value));
		public void Add (KeyValuePair<K, V> item) => Add (item.Key, item.Value);
		public void Clear () => Map.Clear ();
		public bool Contains (KeyValuePair<K, V> item) => TryGetValue (item.Key, out var value) && Equals (value, item.Value);
		public bool ContainsKey (K key) => Map.ContainsKey (JNIEnv.ToJava (key));
		public void CopyTo (KeyValuePair<K, V> [] array, int arrayIndex) { foreach (var pair in this) array [arrayIndex++] = pair; }
		public IEnumerator<KeyValuePair<K, V>> GetEnumerator () =>
			Map.Select (p => new KeyValuePair<K, V> (JNIEnv.FromJava<K> (p.Key), JNIEnv.FromJava<V> (p.Value))).ToList ().GetEnumerator ();
		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
		public bool Remove (K key) => Map.Remove (JNIEnv.ToJava (key));
		public bool Remove (KeyValuePair<K, V> item) => Contains (item) && Remove (item.Key);
		public bool TryGetValue (K key, out V value)
		{
			var found = Map.TryGetValue (JNIEnv.ToJava (key), out var v);
			value = JNIEnv.FromJava<V> (v);
			return found;
		}
	}
}
