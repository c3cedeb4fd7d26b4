/*
 * Converts between Unix seconds and DateTime, counting from midnight of the UTC epoch.
 */
using System;

namespace TELRETIA.Common.Extensions
{
	public static class ExtensionMethods
    {
        public static DateTime FromUnixTime(this long unixTime)
        {
            var DateValue = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return DateValue.AddSeconds(unixTime);
        }

        public static long ToUnixTime(this DateTime date)
        {
            var DateValue = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // DateTime subtraction ignores Kind, and Convert.ToInt64 rounds fractional seconds to
            // the nearest even whole number, so 2.5 s becomes 2.
            return Convert.ToInt64((date - DateValue).TotalSeconds);
        }
    }
}
