using System.Drawing;

namespace CommonUtils.Properties
{
    // Images of the library, embedded beside this file (placeholder art: blank images)
    internal static class Resources
    {
        internal static Bitmap warning_shield_16
        {
            // Each read builds a new Bitmap from the embedded stream; the caller owns it.
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("CommonUtils.Properties.warning_shield_16.png")); }
        }
    }
}
