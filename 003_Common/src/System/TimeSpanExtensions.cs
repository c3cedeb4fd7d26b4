/*
 * Renders a TimeSpan as English text such as "1 day, 2 hours, 5 seconds", built from days down to
 * seconds, with zero parts left out.
 */
using System;

namespace System
{
    public static class TimeSpanExtensions
    {
        public static string ToReadableString(this TimeSpan span)
        {
            // Duration() makes a negative span read the same as a positive one, and milliseconds
            // are dropped.
            string formatted = GetTimeSpanPart(span.Duration().Days, "day")
                 + GetTimeSpanPart(span.Duration().Hours, "hour")
                 + GetTimeSpanPart(span.Duration().Minutes, "minute")
                 + GetTimeSpanPart(span.Duration().Seconds, "second");

            // Each part ends in ", ", so the trailing separator is trimmed. An all-zero span gives
            // empty text, which is replaced below.
            if (formatted.EndsWith(", ")) formatted = formatted.Substring(0, formatted.Length - 2);

            if (string.IsNullOrEmpty(formatted)) formatted = "0 seconds";

            return formatted;
        }

        private static string GetTimeSpanPart(int timeSpanPart, string timeSpanPartName)
        {
            string retVal = String.Empty;
            if (timeSpanPart > 0)
            {
                // Only counts above one get the plural "s".
                if (timeSpanPart > 1)
                {
                    timeSpanPartName = timeSpanPartName + "s";
                }

                retVal = string.Format("{0:0} {1}, ", timeSpanPart, timeSpanPartName);
            }

            return retVal;
        }
    }
}
