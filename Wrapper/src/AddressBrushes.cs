using System.Drawing;

namespace Wrapper
{
    /// <summary>
    /// One colour per port/router stack id, so that the analyzer shows addresses of one stack alike.
    /// </summary>
    public static class AddressBrushes
    {
        static readonly Color[] m_Colors = { Color.Blue, Color.Green, Color.Red, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta };

        public static Color GetAddressColor(string Id)
        {
            int N;
            if (!int.TryParse(Id, out N))
            {
                // TryParse left N at 0, so a non-numeric id uses the sum of its char codes: "ab"
                // gives 195 % 8 = 3, DarkOrange.
                foreach (char C in Id)
                {
                    N += C;
                }
            }
            // Masking the sign bit keeps the index non-negative: N = -3 gives 2147483645 % 8 = 5.
            return m_Colors[(N & int.MaxValue) % m_Colors.Length];
        }

        /// <summary>
        /// Returns a new brush on every call, so the caller owns it and must dispose it.
        /// </summary>
        public static Brush GetAddressBrush(string Id)
        {
            return new SolidBrush(GetAddressColor(Id));
        }
    }
}
