// Stand-in for Android.Views: views as plain state (ids, tags, visibility, events), view groups, the layout inflater that builds Resources/layout/NAME.xml, key and motion events, the window manager; plus InputMethods and Animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.OS;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags { Top = 48 }

	public enum Keycode { Enter = 66, Headsethook = 79, MediaPlayPause = 85, MediaStop = 86, MediaNext = 87, MediaPrevious = 88, MediaPlay = 126, MediaPause = 127 }

	public enum KeyEventActions { Down = 0, Up = 1 }

	public enum MotionEventActions { Down = 0, Up = 1 }

	public class KeyEvent : Java.Lang.Object, IParcelable
	{
		public KeyEvent (KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public class MotionEvent : Java.Lang.Object
	{
		readonly float x, y;
		internal MotionEvent (MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
		public MotionEventActions Action { get; }
		public float GetX () => x;
		public float GetY () => y;
	}

	public interface IViewParent : Android.Runtime.IJavaObject { }

	// An android:tag from layout XML: a string, matched by its text as FindViewWithTag compares tags.
	class XmlTag : Java.Lang.Object
	{
		readonly string value;
		public XmlTag (string value) { this.value = value; }
		public override string ToString () => value;
		public override bool Equals (object o) => o is Java.Lang.Object && o.ToString () == value;
		public override int GetHashCode () => value.GetHashCode ();
	}

	public class View : Java.Lang.Object
	{
		public View (Context context) { Context = context; }
		public View (Context context, IAttributeSet attrs) : this (context) { }

		public Context Context { get; }
		/// <summary>
		/// Starts at 0 here, where Android gives a view without an id View.NO_ID (-1), so
		/// FindViewById (0) matches the first view never given an id.
		/// </summary>
		public int Id { get; set; }
		public Java.Lang.Object Tag { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public IViewParent Parent { get; internal set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		// No layout pass: every view is as wide as the screen and has no height.
		public int Width => 1080;
		public int Height => 0;
		public float TranslationY { get; set; }
		public float ScaleX { get; set; } = 1;
		public float PivotX { get; set; }
		public bool VerticalScrollBarEnabled { get; set; }
		/// <summary>
		/// Always null here, where Android returns the window's token once the view is attached.
		/// </summary>
		public IBinder ApplicationWindowToken => null;
		public string BackgroundName { get; private set; }

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<KeyEventArgs> KeyPress;
		internal bool Clickable => Click != null;
		internal bool Touchable => Touch != null;

		public virtual bool PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
			return Click != null;
		}

		internal bool DispatchTouch (MotionEvent e)
		{
			var args = new TouchEventArgs (true, e);
			Touch?.Invoke (this, args);
			return args.Handled;
		}

		public void SetBackgroundColor (Color color) => BackgroundName = color.ToString ();
		public void SetBackgroundResource (int resid) => BackgroundName = "@drawable/" + Device.NameOf (Device.Drawables, resid);
		/// <summary>
		/// Does nothing here, where Android runs the animation on the view.
		/// </summary>
		public void StartAnimation (Android.Views.Animations.Animation animation) { }
		public virtual bool OnTouchEvent (MotionEvent e) => false;
		public void RequestLayout () { }
		/// <summary>
		/// Always writes 0, 0, where Android writes the view's actual position on screen.
		/// </summary>
		public void GetLocationOnScreen (int [] location) { location [0] = 0; location [1] = 0; }

		public bool Post (Action action)
		{
			Device.Post (action);
			return true;
		}

		public View FindViewById (int id) => Find (v => v.Id == id);
		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);
		/// <summary>
		/// A null tag throws NullReferenceException here, where Android returns null, and tags
		/// match by their ToString text rather than by Equals as in Android.
		/// </summary>
		public View FindViewWithTag (Java.Lang.Object tag) => Find (v => v.Tag != null && v.Tag.ToString () == tag.ToString ());

		internal virtual View Find (Func<View, bool> match) => match (this) ? this : null;
		internal virtual IEnumerable<View> Children => Enumerable.Empty<View> ();

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs (bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}
	}

	public class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();

		public ViewGroup (Context context) : base (context) { }
		public ViewGroup (Context context, IAttributeSet attrs) : base (context) { }

		public virtual bool OnInterceptTouchEvent (MotionEvent ev) => false;
		public int ChildCount => children.Count;
		/// <summary>
		/// A negative index throws ArgumentOutOfRangeException here, where Android returns null for
		/// any index outside 0 to ChildCount - 1.
		/// </summary>
		public View GetChildAt (int index) => index < children.Count ? children [index] : null;
		internal override IEnumerable<View> Children => children;
		internal virtual LayoutParams NewParams () => new MarginLayoutParams (LayoutParams.MatchParent, LayoutParams.WrapContent);

		public void AddView (View child)
		{
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters ??= NewParams ();
			child.Parent = this;
			children.Add (child);
		}

		public void RemoveView (View view)
		{
			if (children.Remove (view))
				view.Parent = null;
		}

		public void RemoveAllViews ()
		{
			foreach (var c in children)
				c.Parent = null;
			children.Clear ();
		}

		internal override View Find (Func<View, bool> match)
		{
			if (match (this))
				return this;
			foreach (var c in children.ToList ()) {
				var v = c.Find (match);
				if (v != null)
					return v;
			}
			return null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;
			public LayoutParams (int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
			public void SetMargins (int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
		}
	}

	// Builds views from the app's Resources/layout/NAME.xml (conventions: element name -> view type; id, tag, text, visibility, src, background).
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();

		readonly Context context;
		public LayoutInflater (Context context) { this.context = context; }

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var name = Device.NameOf (Device.Layouts, resource) ?? throw new InvalidOperationException ("Resource ID #0x" + resource.ToString ("x") + " is not a layout");
			var view = Build (XDocument.Load (Path.Combine (Device.AppDir, "Resources", "layout", name + ".xml")).Root);
			if (root == null)
				return view;
			if (!attachToRoot) {
				view.LayoutParameters = root.NewParams ();
				return view;
			}
			root.AddView (view);
			return root;
		}

		View Build (XElement e)
		{
			var type = TypeOf (e.Name.LocalName);
			var ctor = type.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) });
			var view = (View) (ctor != null ? ctor.Invoke (new object [] { context, new AttributeSet () }) : Activator.CreateInstance (type, context));
			foreach (var a in e.Attributes ().Where (a => a.Name.Namespace == android)) {
				var value = a.Value;
				var res = value.Substring (value.IndexOf ('/') + 1);
				switch (a.Name.LocalName) {
				case "id": view.Id = Device.Ids.TryGetValue (res, out var id) ? id : throw new InvalidOperationException ("No Resource.Id." + res); break;
				case "tag": view.Tag = new XmlTag (value); break;
				case "text": ((Android.Widget.TextView) view).Text = value; break;
				case "visibility": view.Visibility = Enum.Parse<ViewStates> (value, true); break;
				case "src": ((Android.Widget.ImageView) view).SetImageResource (Device.Drawables [res]); break;
				case "background" when value.StartsWith ("@drawable/"): view.SetBackgroundResource (Device.Drawables [res]); break;
				}
			}
			foreach (var child in e.Elements ())
				((ViewGroup) view).AddView (Build (child));
			return view;
		}

		static Type TypeOf (string name)
		{
			lock (types) {
				if (types.TryGetValue (name, out var t))
					return t;
				t = name.Contains ('.')
					? AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => a.GetTypes ()).FirstOrDefault (x => string.Equals (x.FullName, name, StringComparison.OrdinalIgnoreCase))
					: new [] { "Android.Widget.", "Android.Webkit.", "Android.Views." }.Select (ns => typeof (View).Assembly.GetType (ns + name)).FirstOrDefault (x => x != null);
				return types [name] = t ?? throw new InvalidOperationException ("Error inflating class " + name);
			}
		}
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display ();
	}

	// A phone-sized screen: 1080 x 1920 at 480 dpi.
	public class Display : Java.Lang.Object
	{
		public void GetMetrics (DisplayMetrics outMetrics)
		{
			outMetrics.WidthPixels = 1080;
			outMetrics.HeightPixels = 1920;
			outMetrics.DensityDpi = DisplayMetricsDensity.Xxhigh;
			outMetrics.Density = 3;
		}
	}

	public class SurfaceView : View
	{
		public SurfaceView (Context context) : base (context) { }
	}

	public interface ISurfaceHolder : Android.Runtime.IJavaObject { }

	public interface ISurfaceHolderCallback : Android.Runtime.IJavaObject
	{
		void SurfaceCreated (ISurfaceHolder holder);
		void SurfaceDestroyed (ISurfaceHolder holder);
		void SurfaceChanged (ISurfaceHolder holder, Format format, int width, int height);
	}
}

namespace Android.Views.Animations
{
	public enum Dimension { RelativeToSelf = 1 }

	public abstract class Animation : Java.Lang.Object
	{
		public long Duration { get; set; }
	}

	public class TranslateAnimation : Animation
	{
		public TranslateAnimation (Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
	}
}

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags { NotAlways = 2 }

	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags) => true;
	}
}

namespace Android.Animation
{
	// Sets the end value when started (the stand-in draws no frames).
	public class ObjectAnimator : Java.Lang.Object
	{
		Java.Lang.Object target;
		string property;
		float end;

		public static ObjectAnimator OfFloat (Java.Lang.Object target, string propertyName, params float [] values) =>
			new ObjectAnimator { target = target, property = char.ToUpperInvariant (propertyName [0]) + propertyName.Substring (1), end = values.Last () };

		public ObjectAnimator SetDuration (long duration) => this;
		public void Start () => target.GetType ().GetProperty (property).SetValue (target, end);
	}
}
