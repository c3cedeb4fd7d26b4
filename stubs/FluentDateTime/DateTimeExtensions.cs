// Stand-in for the FluentDateTime package, which is not served: only the DateTime extensions that
// 011's QuickDateHelper calls, written from those calls. The time of day is kept unless a member
// names a point of the day.
using System;
using System.Globalization;

namespace FluentDateTime
{
    public static class DateTimeExtensions
    {
        public static DateTime BeginningOfDay(this DateTime date) => date.Date;

        public static DateTime EndOfDay(this DateTime date) => date.Date.AddDays(1).AddMilliseconds(-1);

        public static DateTime PreviousDay(this DateTime date) => date.AddDays(-1);

        public static DateTime WeekEarlier(this DateTime date) => date.AddDays(-7);

        public static DateTime PreviousMonth(this DateTime date) => date.AddMonths(-1);

        public static DateTime PreviousYear(this DateTime date) => date.AddYears(-1);

        public static DateTime FirstDayOfMonth(this DateTime date) => date.AddDays(1 - date.Day);

        public static DateTime LastDayOfMonth(this DateTime date) => date.FirstDayOfMonth().AddMonths(1).AddDays(-1);

        public static DateTime FirstDayOfYear(this DateTime date) => date.AddDays(1 - date.DayOfYear);

        public static DateTime LastDayOfYear(this DateTime date) => date.FirstDayOfYear().AddYears(1).AddDays(-1);

        /// <summary>The latest day before <paramref name="date"/> that falls on <paramref name="day"/>.</summary>
        public static DateTime Previous(this DateTime date, DayOfWeek day)
        {
            var back = ((int)date.DayOfWeek - (int)day + 7) % 7;
            return date.AddDays(back == 0 ? -7 : -back);
        }

        /// <summary>The first day after <paramref name="date"/> that falls on <paramref name="day"/>.</summary>
        public static DateTime Next(this DateTime date, DayOfWeek day)
        {
            var ahead = ((int)day - (int)date.DayOfWeek + 7) % 7;
            return date.AddDays(ahead == 0 ? 7 : ahead);
        }

        /// <summary>The first day of the week holding <paramref name="date"/>, as the current culture starts its weeks.</summary>
        public static DateTime FirstDayOfWeek(this DateTime date)
        {
            var first = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            return date.AddDays(-(((int)date.DayOfWeek - (int)first + 7) % 7));
        }

        public static DateTime LastDayOfWeek(this DateTime date) => date.FirstDayOfWeek().AddDays(6);
    }
}
