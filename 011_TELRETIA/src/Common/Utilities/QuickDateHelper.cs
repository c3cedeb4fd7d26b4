/*
 * Computes two-element date ranges, start then inclusive end, for the QuickDate presets in the
 * user's time zone. The user's clock is UTC plus TimeOffsetFromUtc minutes, read through
 * replaceable delegates. CalculateQuickDates sends each preset to one range method, which combines
 * FluentDateTime helpers with ThisDateFull so the range ends at 23:59:59.999 of its last day; the
 * quarter ranges use private quarter-end helpers.
 */
using FluentDateTime;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TELRETIA.Common.Extensions;
using System;
using System.Collections.Generic;
using TELRETIA.Common.Enums;

namespace TELRETIA.Common.Utilities
{
    public static class QuickDateHelper
    {
        #region Properties

        /// <summary>
        /// The offset is in minutes: -300 turns 03:00 UTC into 22:00 of the previous day.
        /// </summary>
        public static int TimeOffsetFromUtc { get; set; }
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public static Func<DateTime> Now { get; } =
            () => DateTime.Now;
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public static Func<DateTime> Today { get; } =
            () => DateTime.Today;
        /// <summary>
        /// Settable, so the clock can be replaced; every range method reads the user's time through
        /// this or NowInUsersTimeZone.
        /// </summary>
        public static Func<DateTime> TodayInUsersTimeZone { get; set; } =
            () => 
            {
                var DateValue = DateTime.UtcNow;
                DateValue = DateValue.AddMinutes(TimeOffsetFromUtc);
                // Date drops the time, so the result is midnight of the user's current day.
                return DateValue.Date;
            };
        public static Func<DateTime> NowInUsersTimeZone { get; set; } =
            () => DateTime.UtcNow.AddMinutes(TimeOffsetFromUtc);

        #endregion Properties


        #region CalculateQuickDateWithName


        public static DateTime[] CalculateQuickDates(QuickDate? quickDate)
        {
            // A null or unlisted preset yields an empty array rather than null.
            var DateValue = new DateTime[0];

            if (!quickDate.HasValue)
                return DateValue;

            switch (quickDate)
            {
                case QuickDate.Today:
                    DateValue = TodayDateRange();
                    break;
                case QuickDate.PastTwentyFourHours:
                    DateValue = PastTwentyFourHoursDateRange();
                    break;
                case QuickDate.PastSevenDays:
                    DateValue = PastSevenDaysDateRange();
                    break;
                case QuickDate.PastThirtyDays:
                    DateValue = PastThirtyDaysDateRange();
                    break;
                case QuickDate.LastMonth:
                    DateValue = LastMonthDateRange();
                    break;
                case QuickDate.LastQuarter:
                    DateValue = LastQuarterDateRange();
                    break;
                case QuickDate.LastWeek:
                    DateValue = LastWeekDateRange();
                    break;
                case QuickDate.LastYear:
                    DateValue = LastYearDateRange();
                    break;
                case QuickDate.ThisMonth:
                    DateValue = ThisMonthDateRange();
                    break;
                case QuickDate.ThisQuarter:
                    DateValue = ThisQuarterDateRange();
                    break;
                case QuickDate.ThisWeek:
                    DateValue = ThisWeekDateRange();
                    break;
                case QuickDate.ThisYear:
                    DateValue = ThisYearDateRange();
                    break;
                default:
                    //Do Nothing
                    break;
            }
                return DateValue;
        }

        public static DateTime[] LastMonthDateRange()
        {
            // The clock is read once for each end, so a call that straddles the user's midnight
            // can take the two ends from different days.
            DateTime QuickFrom =
                TodayInUsersTimeZone().PreviousMonth().FirstDayOfMonth();
            var ToDate =
                TodayInUsersTimeZone().PreviousMonth().LastDayOfMonth();

            // On the 15th of any month, the range runs from day 1 of the previous month at 00:00
            // to that month's last day at 23:59:59.999.
            var QuickTo = ToDate.ThisDateFull();

            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] PastThirtyDaysDateRange()
        {
            // Going back 29 days makes today the 30th day of the range; PastSevenDays subtracts 6
            // for the same reason.
            DateTime QuickFrom = TodayInUsersTimeZone().AddDays(-29);
            // ThisDateFull ignores the time of day, so the range ends at the close of today rather
            // than at the current moment.
            var QuickTo = NowInUsersTimeZone().ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] PastSevenDaysDateRange()
        {
            DateTime QuickFrom = TodayInUsersTimeZone().AddDays(-6);
            var QuickTo = NowInUsersTimeZone().ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] TodayDateRange()
        {
            DateTime QuickFrom = TodayInUsersTimeZone().BeginningOfDay();
            DateTime QuickTo = TodayInUsersTimeZone().EndOfDay();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] PastTwentyFourHoursDateRange()
        {
            // Unlike the other ranges, this one keeps the time at both ends: exactly 24 hours back
            // to now, from two separate clock reads.
            DateTime QuickFrom = NowInUsersTimeZone().AddHours(-24);
            DateTime QuickTo = NowInUsersTimeZone();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }

        private static DateTime PreviousQuarterEnd(this DateTime date)
        {
            // Finds the latest quarter end strictly before date among this year's and last year's:
            // a date in May gives 31 March, and one in February gives 31 December of the year
            // before. On 31 March at midnight, the strict comparison also gives 31 December.
            return QuartersInYear(date.Year)
                .Union(QuartersInYear(date.Year - 1))
                .Where(d => d < date)
                .OrderBy(d => d)
                .Last();
        }
        private static DateTime ThisQuarterEnd(this DateTime date)
        {
            // Finds the earliest quarter end on or after date, so on a quarter end it returns that
            // same day.
            return QuartersInYear(date.Year)
                .Union(QuartersInYear(date.Year + 1))
                .Where(d => d >= date)
                .OrderBy(d => d)
                .First();
        }

        private static IEnumerable<DateTime> QuartersInYear(int year)
        {
            // Quarter ends are at midnight, so comparing them with the midnight dates from
            // TodayInUsersTimeZone works by whole days.
            return new List<DateTime>()
            {
                new DateTime(year, 3, 31),
                new DateTime(year, 6, 30),
                new DateTime(year, 9, 30),
                new DateTime(year, 12, 31)
            };
        }
        public static DateTime[] LastQuarterDateRange()
        {
            var now = TodayInUsersTimeZone();
            var last = now.PreviousQuarterEnd();

            // The day after the previous quarter end, moved back three months, is that quarter's
            // first day: 30 June becomes 1 July, then 1 April.
            DateTime QuickFrom = last.AddDays(1).AddMonths(-3);
            DateTime QuickTo = last.ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] LastWeekDateRange()
        {
            // Goes back a week and then to the Sunday on or before it, so the range runs Sunday to
            // Saturday whatever the culture.
            var quickFromTemp = TodayInUsersTimeZone()
                .WeekEarlier()
                .AddDays(1)
                .Previous(DayOfWeek.Sunday)
                .Date;

            DateTime QuickFrom = quickFromTemp;
            // The next Sunday after the start, minus one day, is the Saturday that closes the
            // week.
            DateTime QuickTo =
                quickFromTemp
                    .Next(DayOfWeek.Sunday)
                    .PreviousDay()
                    .ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] LastYearDateRange()
        {
            var toDateTemp = TodayInUsersTimeZone()
                .PreviousYear();
            // Only the year of the shifted date matters here, giving 1 January through 31 December
            // of the previous year.
            DateTime QuickFrom = toDateTemp.FirstDayOfYear()
                .Date;
            DateTime QuickTo =
                toDateTemp
                    .LastDayOfYear()
                    .ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] ThisMonthDateRange()
        {
            DateTime QuickFrom = TodayInUsersTimeZone().FirstDayOfMonth();
            var QuickTo = TodayInUsersTimeZone()
                .LastDayOfMonth()
                .ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] ThisQuarterDateRange()
        {
            // Starts the day after the previous quarter end: in May that is 1 April, and on 31
            // March it is 1 January, which matches ThisQuarterEnd returning 31 March on that day.
            var then = TodayInUsersTimeZone().PreviousQuarterEnd();
            DateTime QuickFrom = then.AddDays(1);
            var QuickTo = TodayInUsersTimeZone()
                .ThisQuarterEnd()
                .ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }

        public static DateTime[] ThisWeekDateRange()
        {
            // Week bounds come from FluentDateTime's FirstDayOfWeek and LastDayOfWeek, not from
            // the fixed Sunday start of LastWeekDateRange.
            DateTime QuickFrom = TodayInUsersTimeZone().FirstDayOfWeek();
            var QuickTo = TodayInUsersTimeZone().LastDayOfWeek()
                .ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        public static DateTime[] ThisYearDateRange()
        {
            DateTime QuickFrom = TodayInUsersTimeZone().FirstDayOfYear();
            var QuickTo = TodayInUsersTimeZone()
                .LastDayOfYear()
                .ThisDateFull();
            var DatesToReturn = new[] { QuickFrom, QuickTo };
            return DatesToReturn;
        }
        #endregion CalculateQuickDate Statics

    }


}
