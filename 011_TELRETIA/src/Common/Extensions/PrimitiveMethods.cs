/*
 * Null checks and small string and date clean-ups as extension methods, each returning its input
 * unchanged unless its one special case applies.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TELRETIA.Common.Extensions
{
    public static class PrimitiveMethods
    {
        public static void ThrowIfNull(this object value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }

        public static string RemoveExtraSpaces(this string stringValue)
        {
            if (!string.IsNullOrEmpty(stringValue))
            {
                // Collapses every whitespace run, tabs and newlines included, into one space
                // without trimming, so a leading or trailing run stays as a single space.
                return Regex.Replace(stringValue, @"\s+", " ");
            }
            return stringValue;
        }

        public static string FixEmptyDate(this string stringValue)
        {
            // Only the exact empty string is replaced; null and blank text pass through unchanged.
            if (stringValue == string.Empty)
            {
                // Invariant formatting gives "01/01/0001 00:00:00" whatever the current culture.
                return DateTime.MinValue.ToString(CultureInfo.InvariantCulture);
            }
            return stringValue;
        }
        public static string FixForReadOnlyDisplay(this string stringValue)
        {
            if (stringValue == "...")
            {
                return @"None Selected";
            }
            return stringValue;
        }

        public static DateTime ThisDateFull(this DateTime dateValue)
        {
            // Any later value becomes the last millisecond of its own day, so 14:30 turns into
            // 23:59:59.999 the same day, an inclusive range end; MinValue comes back as is, and a
            // date on the last day before MaxValue makes AddDays throw
            // ArgumentOutOfRangeException.
            if (dateValue > DateTime.MinValue)
            {
                return dateValue.Date.AddDays(1).AddMilliseconds(-1);
            }
            return dateValue;
        }
        public static string FixReturnUrl(this string stringValue)
        {
            if (stringValue == null)
            {
                return stringValue;
            }
            // Slashes and case are dropped for the comparison, so "/Access/LogOff" and
            // "accesslogoff/" both become the empty string.
            if (stringValue.ToLowerInvariant().Replace("/", "") == @"accesslogoff")
            {
                stringValue = string.Empty;
            }
            return stringValue;
        }

        public static Guid ToSafeGuid(this string str)
        {
            var NewGuid = Guid.Empty;
            // On failure, null included, TryParse leaves Guid.Empty in the out value, so bad input
            // yields Guid.Empty rather than an exception.
            Guid.TryParse(str, out NewGuid);
            return NewGuid;
        }

        public static DateTime? ToSafeDate(this string aDate)
        {
            // Null falls through both parse attempts, which return false for it, and also ends as
            // null.
            if (aDate == string.Empty)
            {
                return null;
            }
            if (DateTime.TryParse(aDate, out var TempReturn))
            {
                return TempReturn;
            }

            // Fallback when the current culture rejects the text: an exact invariant pattern with
            // weekday and month names, 24-hour time, an offset after the letters UTC and the year
            // last.
            if (DateTime.TryParseExact(aDate,
                                        "ddd MMM d HH:mm:ss UTCzzzzz yyyy",
                                         CultureInfo.InvariantCulture,
                                          DateTimeStyles.AssumeLocal,
                                           out TempReturn))
            {
                return TempReturn;
            }
            return null;
        }

        public static string AddSpaces(this string stringParam)
        {
            // Empty input returns null, not the empty string.
            if (string.IsNullOrEmpty(stringParam))
                return null;

            // Three zero-width matches: before a capital that starts a word after another capital
            // ("HTMLParser" to "HTML Parser"), before a capital after a non-capital ("camelCase"
            // to "camel Case"), and between a letter and a non-letter ("Item2" to "Item 2").
            var r = new Regex(@"
                (?<=[A-Z])(?=[A-Z][a-z]) |
                 (?<=[^A-Z])(?=[A-Z]) |
                 (?<=[A-Za-z])(?=[^A-Za-z])", RegexOptions.IgnorePatternWhitespace);

            return r.Replace(stringParam, " ");
        }
    }
}
