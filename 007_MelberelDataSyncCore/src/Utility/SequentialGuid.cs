/*
 * Makes Guids whose last six bytes encode the local date and time of day while the first ten stay
 * random, so orderings that compare those last bytes first put later ids after earlier ones.
 */
using System;

namespace Melberel.DataSync.Core.Utility
{
    public static class SequentialGuid
    {
        public static Guid NewGuid()
        {
            byte[] guidArray = System.Guid.NewGuid().ToByteArray();
            DateTime baseDate = new DateTime(1900, 1, 1);
            DateTime now = DateTime.Now;

            TimeSpan days = new TimeSpan(now.Ticks - baseDate.Ticks);
            TimeSpan timeOfDay = now.TimeOfDay;

            byte[] daysArray = BitConverter.GetBytes(days.Days);
            // Counts the time of day in steps of about 3.33 ms: noon is 43,200,000 ms, which gives
            // 12,960,001.
            byte[] timeArray = BitConverter.GetBytes((long)(timeOfDay.TotalMilliseconds / 3.333333));

            // Reversed so the least significant bytes come last; the copies below then place the
            // low 2 bytes of the day count in bytes 10–11 and the low 4 bytes of the time in bytes
            // 12–15.
            Array.Reverse(daysArray);
            Array.Reverse(timeArray);

            Array.Copy(daysArray, daysArray.Length - 2, guidArray, guidArray.Length - 6, 2);
            Array.Copy(timeArray, timeArray.Length - 4, guidArray, guidArray.Length - 4, 4);

            return new Guid(guidArray);
        }
    }
}
