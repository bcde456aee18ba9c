/*
 * Small helpers: checking named arguments for null, testing a format string against an argument
 * count, swapping the bytes of a 16-bit value and writing a byte count in B, KB or MB.
 */
using System;

namespace CommonUtils
{
    public static class Utils
    {
        public class ParamDef
        {
            public readonly string Name;
            public readonly object Value;

            public ParamDef(string name, object value)
            {
                Name = name;
                Value = value;
            }
        }

        public static void CheckNullParameters(params ParamDef[] parameters)
        {
            foreach (ParamDef p in parameters)
                if (p.Value == null)
                    throw new ArgumentNullException(p.Name);
        }

        public static bool CheckFormattingExpression(string format, int argCount)
        {
            try
            {
                // Null arguments are fine for string.Format. Only a placeholder index at or above
                // argCount, or badly placed braces, throw; for example, "{1}" with argCount 1
                // returns false.
                string.Format(format, new object[argCount]);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static ushort ConvertEndian(ushort value)
        {
            // For example, 0x1234 becomes 0x3412; the cast drops the bits shifted past 16.
            return (ushort)((value >> 8) | (value << 8));
        }

        public static string FormatMemSize(int bytes)
        {
            if (bytes < 1024)
                return bytes + " B";
            if (bytes < 1024 * 1024)
                return (bytes / 1024.0).ToString("0.#") + " KB";
            return (bytes / (1024.0 * 1024.0)).ToString("0.#") + " MB";
        }
    }
}
