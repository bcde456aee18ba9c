// Stand-in for the native soft-phone layer; the stand-in device has no soft phones.
namespace Wrapper
{
    public static class SpExternal
    {
        public static void Init()
        {
        }
    }
}
