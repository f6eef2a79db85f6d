// Stand-in for Android.OS.Bundle: a map of extras.
namespace Android.OS
{
	public partial class Bundle : Java.Lang.Object
	{
	}
}
