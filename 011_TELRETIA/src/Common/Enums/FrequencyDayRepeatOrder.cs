namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Provides enum for scheduler frequency day repeat order
    /// </summary>
    public enum FrequencyDayRepeatOrder
    {
        /// <summary>
        /// Represents as None daily type in database
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents as First daily type in database
        /// </summary>
        First = 1,

        /// <summary>
        /// Represents as Second daily type in database
        /// </summary>
        Second = 2,

        /// <summary>
        /// Represents as Third daily type in database
        /// </summary>
        Third = 3,

        /// <summary>
        /// Represents as Fourth daily type in database
        /// </summary>
        Fourth = 4,

        /// <summary>
        /// Represents as Last daily type in database
        /// </summary>
        Last = -1
    }
}
