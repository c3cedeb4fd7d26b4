namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Provides register status of shift lifes
    /// </summary>
    public enum DayTypes
    {
        /// <summary>
        /// Routine day off
        /// </summary>
        DayOff = 1,

        /// <summary>
        /// Special day off
        /// </summary>
        Blackout = 2,

        /// <summary>
        /// Day off for a specific event
        /// </summary>
        Holiday = 3,

        /// <summary>
        /// Values run from 1 to 9; zero is not a defined day type.
        /// </summary>
        SickLeave = 4,

        /// <summary>
        /// Day off for overtime
        /// </summary>
        OverTime = 5,

        /// <summary>
        /// Status indicating over time (non accumulating)
        /// </summary>
        NoMoreDayOff = 6,

        OnVacation = 7,

        Swap = 8,

        MultiEvent = 9
    }
}
