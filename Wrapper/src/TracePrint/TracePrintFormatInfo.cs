/*
 * Holds a print format, its comma-split argument names and a line number; Create returns null when
 * all three are unset.
 */
namespace Wrapper.TracePrint
{
    /// <summary>
    /// Information how to print variable.
    /// </summary>
    public class TracePrintFormatInfo
    {
        public int Line;
        public string Format;
        public string[] Args;
        private TracePrintFormatInfo(string Fmt, string Arg, int Line)
        {
            this.Line = Line;
            Format = Fmt;
            if (Arg != null)
            {
                // Splitting on ',' keeps spaces, so "a, b" gives "a" and " b"; a null Arg leaves
                // Args null.
                Args = Arg.Split(',');
            }
        }
        public static TracePrintFormatInfo Create(string Fmt, string Args, int Line)
        {
            if (Fmt == null && Args == null && Line == -1)
            {
                return null;
            }
            return new TracePrintFormatInfo(Fmt, Args, Line);
        }
        public static TracePrintFormatInfo Create(string Fmt, string Args)
        {
            return Create(Fmt, Args, -1);
        }
    }
}
