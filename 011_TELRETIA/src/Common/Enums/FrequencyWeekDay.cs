/*
 * Frequency day choices: none, any day, weekdays, weekend days, or one specific weekday.
 */
namespace TELRETIA.Common.Enums
{
    public enum FrequencyWeekDay
    {
        None,
        Day,
        WeekDay,
        WeekendDay,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
