/*
 * Small DateTime extensions: midnight of the following day, the weekday, and mapping the clock
 * hour onto the TimeOfDay enum and back to an hour count.
 */
using TELRETIA.Common.Enums;
using System;

namespace TELRETIA.Common.Extensions
{
    public static class DateFunctions
    {
        public static DateTime MinDayAfter(this DateTime dateToFix)
        {
            var DayBefore = dateToFix.Date.AddDays(1);
            return DayBefore;
        }

        public static DayOfWeek ToDayOfWeek(this DateTime dateTime)
        {
            var DayOfWeekValue = dateTime.DayOfWeek;
            return DayOfWeekValue;
        }

        public static TimeOfDay ToTimeOfDay(this DateTime dateTime)
        {
            // The hour, 0 to 23, becomes the enum's underlying value unchanged.
            var TimeOfDay = (TimeOfDay)dateTime.Hour;
            return TimeOfDay;
        }

        public static int ToHours(this TimeOfDay timeOfDay)
        {
            // Adds one to the underlying value: a time at 13:xx gives (TimeOfDay)13 from
            // ToTimeOfDay and 14 here.
            return ((int)timeOfDay) + 1;
        }
    }
}
