// Stand-in for the native audio layer; the stand-in device streams no audio.
namespace Wrapper
{
    public static class AudioExternal
    {
        public static void Init()
        {
        }
    }
}
