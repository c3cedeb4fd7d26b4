/*
 * Month names with zero-based values, so DateTime.Month (1 to 12) maps by subtracting one; for
 * example, March 3 becomes 2.
 */
namespace TELRETIA.Common.Enums
{
    public enum MonthName
    {
        January = 0,
        February = 1,
        March = 2,
        April = 3,
        May = 4,
        June = 5,
        July = 6,
        August = 7,
        September = 8,
        October = 9,
        November = 10,
        December = 11
    }
}
