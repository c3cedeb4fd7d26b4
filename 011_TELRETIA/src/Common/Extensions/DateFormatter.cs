/*
 * Turns text into a nullable DateTime with DateTime.TryParse under the current culture, giving
 * null instead of throwing when the text cannot be parsed. One overload joins separate date and
 * time strings with a space first; the other parses a single string as given.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Common.Extensions
{
	public static class DateFormatter
	{
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public static DateTime? FormatDate(string Date, string Time)
        {
            DateTime? NullValue = null;
            if (DateTime.TryParse(Date + " " + Time, out var DateValue))
            {
                return DateValue;
            }
            else
            {
                return NullValue;
            }
        }
        public static DateTime? FormatDate(string dateTime)
        {
            DateTime? NullValue = null;
            if (DateTime.TryParse(dateTime, out var DateValue))
            {
                return DateValue;
            }
            else
            {
                return NullValue;
            }
        }



    }
}
