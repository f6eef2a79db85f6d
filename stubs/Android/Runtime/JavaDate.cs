// Stand-in for java.util.Date (minimal shell for the push binding; the android stand-in adds its members in its own partial file).
namespace Java.Util
{
	public partial class Date : Java.Lang.Object
	{
	}
}
