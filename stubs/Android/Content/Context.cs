// Stand-in for Android.Content.Context: what the app and the push binding pass around as a context.
namespace Android.Content
{
	public abstract partial class Context : Java.Lang.Object
	{
	}
}
