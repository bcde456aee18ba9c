/*
 * Converts a millisecond trace time to text in one of four formats and parses such text back.
 * Counter uses eight hex digits. TimeFromStart gives hours, minutes, seconds and milliseconds
 * elapsed. DayTime and the date-and-time format add the elapsed seconds to StartLocalTime and
 * print the local clock time. Parsing reverses each format, returning milliseconds relative to
 * StartLocalTime, and yields 0 for malformed input.
 */
using System;
using System.Globalization;
using TracePrintGenerated;

namespace Wrapper.Trace
{
    public class TraceTimePrint
    {
        /// <summary>
        /// Returns formatted string with trace time
        /// </summary>
        /// <param name="Time">In milliseconds</param>
        /// <param name="StartLocalTime">Trace analysis start local 
        /// server time</param>
        public static string FormatTraceTime(uint Time, 
            DateTime StartLocalTime, TracePrintTimeFormat Format)
        {
            // For example, Time = 3723456 gives ms = 456 and s = 3723.
            uint ms = Time % 1000;
            uint s = Time / 1000;

            if (Format == TracePrintTimeFormat.Counter)
            {
                // Counter ignores the other arguments; 3723456 prints as "[0038D0C0]".
                return String.Format("[{0:X8}]", Time);
            }
            else if (Format == TracePrintTimeFormat.TimeFromStart)
            {
                uint h, m;

                // Continuing the example, 3723 s gives m = 62 and s = 3, then h = 1 and m = 2,
                // which prints "01:02:03.456". Hours wrap at 24, so whole days are dropped.
                m = s / 60;
                s = s % 60;
                h = m / 60;
                m = m % 60;
                h = h % 24;

                return String.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", 
                   h,m,s,ms);
            }
            else
            {
                // Only whole seconds are added here and ms is appended separately. ToLocalTime
                // leaves a Local-kind value unchanged but treats Unspecified or Utc values as UTC
                // and shifts them by the local offset.
                DateTime dt = StartLocalTime.AddSeconds(s);
                DateTime dte = dt.ToLocalTime();
                
                // DayTime prints only the clock time; every other format that reaches this branch
                // prints day.month.year first.
                if (Format == TracePrintTimeFormat.DayTime)
                {
                    return String.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}",
                        dte.Hour, dte.Minute, dte.Second, ms);
                }
                else
                {
                    return String.Format(
                        "{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}:{5:D2}.{6:D3}",
                        dte.Day, dte.Month, dte.Year,
                        dte.Hour, dte.Minute, dte.Second, ms);
                }
            }
        }

        /// <summary>
        /// Parse trace time
        /// </summary>
        /// <returns>time in milliseconds</returns>
        public static uint ParseTraceTime(string Time, 
            DateTime StartLocalTime, TracePrintTimeFormat Format)
        {
            // Any exception from splitting, parsing or building a DateTime yields 0, the same
            // value as a genuine time of zero.
            try
            {
                if (Format == TracePrintTimeFormat.Counter)
                {
                    // AllowHexSpecifier accepts hex digits only, so "0038D0C0" parses to 3723456.
                    return uint.Parse(Time, NumberStyles.AllowHexSpecifier);
                }
                else if (Format == TracePrintTimeFormat.DateDayTime)
                {
                    //DD.MM.YYYY HH:mm:ss.FFF
                    string[] e = Time.Split(new char[] { ':', '.', ' ' });

                    // Splitting "DD.MM.YYYY HH:mm:ss.FFF" on colon, dot and space gives exactly
                    // seven parts; any other count returns 0.
                    if (e.Length != 7)
                    {
                        return 0;
                    }

                    int day = Int32.Parse(e[0]);
                    int month = Int32.Parse(e[1]);
                    int year = Int32.Parse(e[2]);
                    int h = Int32.Parse(e[3]);
                    int m = Int32.Parse(e[4]);
                    int s = Int32.Parse(e[5]);
                    // The millisecond part is read as an integer, so "5" means 5 ms rather than
                    // 500. Values above 999 make the DateTime constructor throw, which returns 0.
                    int ms = Int32.Parse(e[6]);

                    DateTime d = new DateTime(year, month, day, h, m, s, ms);

                    TimeSpan p = d - StartLocalTime;

                    // TotalMilliseconds is a double, so the cast drops any fraction.
                    return (uint)(p.TotalMilliseconds);
                }
                else
                {
                    // This branch handles every format other than Counter and DateDayTime;
                    // "HH:mm:ss.FFF" must split into exactly four parts.
                    string[] e = Time.Split(new char[] { ':', '.' });

					if (e.Length != 4)
					{
						return 0;
					}

                    uint h = uint.Parse(e[0]);
                    uint m = uint.Parse(e[1]);
                    uint s = uint.Parse(e[2]);
                    uint ms = uint.Parse(e[3]);

                    // For example, "01:02:03.456" gives 3600000 + 120000 + 3000 + 456 = 3723456.
                    // In the default unchecked context the uint sum wraps for hours of 1194 and
                    // above.
                    uint enteredTime = (h * 3600 * 1000) + (m * 60 * 1000) +
                        (s * 1000) + ms;

                    if (Format == TracePrintTimeFormat.TimeFromStart)
                    {
                        return enteredTime;
                    }
                    else
                    {					
						// The entered clock time is placed on today's date. An hour above 23 or a
						// minute or second above 59 throws, which returns 0.
						DateTime now = DateTime.Now;

						DateTime d = new DateTime(
							now.Year, now.Month, now.Day, 
                            (int)h, (int)m, (int)s, (int)ms);

						TimeSpan p = d - StartLocalTime;
						return (uint)(p.TotalMilliseconds);
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
