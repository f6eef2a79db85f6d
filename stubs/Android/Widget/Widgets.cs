// Stand-in for Android.Widget: layouts, text, buttons, images, lists (every adapter row is built), the time picker and toasts (recorded on the device).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context) { }
		internal override ViewGroup.LayoutParams NewParams () => new LayoutParams (LayoutParams.MatchParent, LayoutParams.WrapContent);

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView (Context context) : base (context) { }
		public ScrollView (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class TextView : View
	{
		public TextView (Context context) : base (context) { }
		public TextView (Context context, IAttributeSet attrs) : base (context) { }

		public string Text { get; set; } = "";
		/// <summary>
		/// Only the plain text is kept, so any styling spans in the sequence are dropped, whereas
		/// Android keeps and renders them.
		/// </summary>
		public Java.Lang.ICharSequence TextFormatted { set => Text = value?.ToString () ?? ""; }
		public Typeface Typeface { get; set; }
		public Color TextColor { get; private set; }
		public GravityFlags Gravity { get; set; }

		public void SetTextColor (Color color) => TextColor = color;
		/// <summary>
		/// Both line settings are ignored in this stub, whereas Android limits the view to that
		/// many lines or to a single line.
		/// </summary>
		public void SetLines (int lines) { }
		public void SetSingleLine (bool singleLine) { }
	}

	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		public EditText (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context) { }
		public Button (Context context, IAttributeSet attrs) : base (context) { }
	}

	public abstract class CompoundButton : Button
	{
		protected CompoundButton (Context context) : base (context) { }
		public bool Checked { get; set; }

		public override bool PerformClick ()
		{
			Checked = !Checked;
			base.PerformClick ();
			// This stub always reports the click as handled, whereas Android returns whatever the
			// base click returned.
			return true;
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context) { }
		public CheckBox (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ToggleButton : CompoundButton
	{
		public ToggleButton (Context context) : base (context) { }
		public ToggleButton (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet attrs) : base (context) { }

		// What the view shows: "@drawable/NAME", a Picasso source (url or drawable), or null.
		public string Image { get; internal set; }

		public void SetImageResource (int resId) => Image = "@drawable/" + Device.NameOf (Device.Drawables, resId);
		public void SetImageDrawable (Drawable drawable) => Image = drawable == null ? null : drawable.ToString ();
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context) { }
		public ImageButton (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar (Context context) : base (context) { }
		public ProgressBar (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class TimePicker : FrameLayout
	{
		public TimePicker (Context context) : base (context) { }
		public int Hour { get; set; }
		public int Minute { get; set; }
	}

	public interface IListAdapter : Android.Runtime.IJavaObject
	{
		int Count { get; }
		View GetView (int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event Action Changed;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		public void NotifyDataSetChanged () => Changed?.Invoke ();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }
		public override Java.Lang.Object GetItem (int position) => null;
	}

	// Lays out every row the adapter gives, rebuilt when the adapter's data changes.
	public class ListView : ViewGroup
	{
		IListAdapter adapter;

		public ListView (Context context) : base (context) { }
		public ListView (Context context, IAttributeSet attrs) : base (context) { }

		public IListAdapter Adapter {
			get => adapter;
			set {
				if (adapter is BaseAdapter old)
					old.Changed -= Populate;
				adapter = value;
				if (adapter is BaseAdapter b)
					b.Changed += Populate;
				Populate ();
			}
		}

		void Populate ()
		{
			RemoveAllViews ();
			// Every row is built with a null convertView, whereas Android creates only the visible
			// rows and reuses old row views.
			for (var i = 0; i < (adapter?.Count ?? 0); i++)
				AddView (adapter.GetView (i, null, this));
		}

		/// <summary>
		/// Nothing scrolls in this stub, unlike Android.
		/// </summary>
		public void SmoothScrollToPositionFromTop (int position, int offset, int duration) { }
	}

	public enum ToastLength { Long = 1 }

	public class Toast : Java.Lang.Object
	{
		string text;
		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast { text = text };
		// Shown for its length: a long toast about 3.5 s of the device's clock.
		public void Show () { lock (Device.Toasts) Device.Toasts.Add ((text, Device.Uptime + 3500)); }
	}
}
