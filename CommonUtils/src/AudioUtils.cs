/*
 * Converts between a linear value and a logarithmic scale running from 0 to maxValue, where N
 * shifts the curve so that 0 maps to 0 both ways.
 */
using System;

namespace CommonUtils
{
    public class AudioUtils
    {
        public static readonly int N8 = 8;
        public static readonly int N64 = 64;

        public static readonly double lnDivider8 = Math.Log(4096 / N8);
        public static readonly double lnDivider64 = Math.Log(4096 / N64);

        public static int LinearToLogaritmic(int linearValue, int N, double lnDivider, int maxValue)
        {
            // With N=8 and lnDivider8: linear 0 gives 0, and linear 4088 gives ln(512)/ln(512)
            // times maxValue, which is maxValue.
            return (int)Math.Round(maxValue * Math.Log((linearValue + N)/(double)N) / lnDivider);
        }

        public static int LogaritmicToLinear(int logaritmicValue, int N, int maxValue)
        {
            return (int)(Math.Round(N * Math.Pow((4096 / N), (double)logaritmicValue / maxValue) - N));
        }
    }
}
