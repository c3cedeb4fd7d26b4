/*
 * Both methods drop the seconds by subtracting them, and sub-second ticks remain, so 10:15:42.5
 * becomes 10:15:00.5.
 */
namespace System
{
    public static class DateTimeExtensions
    {
        public static DateTime ToSmallDateTime(this DateTime dateTime)
        {
            return dateTime.AddSeconds(dateTime.Second * -1);
        }

        public static DateTime ZeroSeconds(this DateTime dateTime)
        {
            return dateTime.AddSeconds(-dateTime.Second);
        }
    }
}
