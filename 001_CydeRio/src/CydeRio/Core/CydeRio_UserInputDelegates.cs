using Android.OS;

namespace CydeRio.Core
{
    public class CydeRio_UserInputDelegates
    {
    }
}
