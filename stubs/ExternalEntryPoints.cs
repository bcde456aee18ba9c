// Stand-in for the native library's entry points. The CDRI entry points are not stood in for: their only
// caller, CdriStream, is left out of the build. The trace entry points are in ExternalEntryPoints.Trace.cs.
namespace Wrapper
{
    public static partial class ExternalEntryPoints
    {
    }
}
