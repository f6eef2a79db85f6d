namespace CydeRio.Core
{
    public class CydeRio_UserInterfaceDelegates
    {
    }
}
