// Stand-in for Android.Util (display metrics, attribute sets), Android.Text.Html and Android.Preferences.
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;

namespace Android.Util
{
	public enum DisplayMetricsDensity { Xxhigh = 480 }

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public DisplayMetricsDensity DensityDpi { get; set; }
		public float Density { get; set; }
	}

	public interface IAttributeSet : Android.Runtime.IJavaObject { }

	class AttributeSet : Java.Lang.Object, IAttributeSet { }
}

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence { }

	// The text of the HTML as a TextView shows it: tags dropped, entities decoded, <br> as a line break.
	public static class Html
	{
		public static ISpanned FromHtml (string source) =>
			new Spanned (WebUtility.HtmlDecode (Regex.Replace (Regex.Replace (source, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")));

		class Spanned : Java.Lang.Object, ISpanned
		{
			readonly string text;
			public Spanned (string text) { this.text = text; }
			public override string ToString () => text;
		}
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences (Context context) => context.GetSharedPreferences (context.PackageName + "_preferences", FileCreationMode.Private);
	}
}
