// Stand-in for the native CDRI resource layer (file transfer to and from the device). Its stream classes
// are left out of the build (nothing calls them), so there is nothing to set up.
namespace Wrapper
{
    public static class CdriExternal
    {
        public static void Init()
        {
        }
    }
}
