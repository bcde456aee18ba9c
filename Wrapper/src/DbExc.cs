using System;

namespace Wrapper
{
    /// <summary>
    /// Database layer exception (bad scheme, bad column definition).
    /// </summary>
    public class DbExc : Exception
    {
        public DbExc(String message) : base(message)
        {
        }

        /// <summary>
        /// Always throws, so code after a call to it never runs.
        /// </summary>
        public static void Throw(String format, params Object[] args)
        {
            throw new DbExc(String.Format(format, args));
        }
    }
}
