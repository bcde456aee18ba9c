/*
 * Provides toolbar and language images for the strips; each property read builds a new 16x16
 * bitmap, so every caller gets a separate object.
 */
using System.Drawing;

namespace CommonAppAPI.Properties
{
    // Toolbar images of the strips (the art is missing: blank 16x16 placeholders)
    internal static class Resources
    {
        internal static Bitmap Logout { get { return new Bitmap(16, 16); } }
        internal static Bitmap Connect { get { return new Bitmap(16, 16); } }
        internal static Bitmap Disconnect { get { return new Bitmap(16, 16); } }
        internal static Bitmap SaveData { get { return new Bitmap(16, 16); } }
        internal static Bitmap Undo { get { return new Bitmap(16, 16); } }
        internal static Bitmap En { get { return new Bitmap(16, 16); } }
        internal static Bitmap Cz { get { return new Bitmap(16, 16); } }
    }
}
