namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Simple EnumType of the Time of the day, could have used timetuples,
    /// but this is simple and fast.
    /// </summary>
    public enum TimeOfDay
    {
        /// <summary>
        /// Each value is the hour of the day from 0 to 23, so for example H1300 is 13. The type has
        /// no member for minutes.
        /// </summary>
        H0000 = 0,
        H0100 = 1,
        H0200 = 2,
        H0300 = 3,
        H0400 = 4,
        H0500 = 5,
        H0600 = 6,
        H0700 = 7,
        H0800 = 8,
        H0900 = 9,
        H1000 = 10,
        H1100 = 11,
        H1200 = 12,
        H1300 = 13,
        H1400 = 14,
        H1500 = 15,
        H1600 = 16,
        H1700 = 17,
        H1800 = 18,
        H1900 = 19,
        H2000 = 20,
        H2100 = 21,
        H2200 = 22,
        H2300 = 23,
    }
}
