namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Provides enum for scheduler frequency type
    /// </summary>
    public enum FrequencyType
    {
        /// <summary>
        /// Represents as None frequency type in database
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents as Daily frequency type in database
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Represents as Weekly frequency type in database
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Represents as Monthly frequency type in database
        /// </summary>
        Monthly = 3,

        /// <summary>
        /// Represents as Yearly frequency type in database
        /// </summary>
        Yearly = 4,

        /// <summary>
        /// Represents as Hourly frequency type in database
        /// </summary>
        Hourly = 5
    }
}
