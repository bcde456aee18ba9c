using System.Drawing;

namespace ZenvoFenUtils.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// Icon of a destination (Properties/dest_chooser_zenvofen.png, a blank placeholder for the missing art).
        /// </summary>
        internal static Bitmap dest_chooser_zenvofen
        {
            // A new Bitmap is made on every read, and the caller owns and disposes it. The stream
            // stays open because a Bitmap reads from its stream for its whole lifetime.
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ZenvoFenUtils.Properties.dest_chooser_zenvofen.png")); }
        }
    }
}
