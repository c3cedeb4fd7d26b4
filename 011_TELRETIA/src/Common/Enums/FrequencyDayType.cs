namespace TELRETIA.Common.Enums
{
    using System;

    /// <summary>
    /// Provides enum for scheduler frequency day type
    /// </summary>
    [Flags]
    public enum FrequencyDayType
    {
        /// <summary>
        /// Represents as None daily type in database
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents as Sunday daily type in database
        /// </summary>
        Sunday = 1,

        /// <summary>
        /// Represents as Monday daily type in database
        /// </summary>
        Monday = 2,

        /// <summary>
        /// Represents as Tuesday daily type in database
        /// </summary>
        Tuesday = 4,

        /// <summary>
        /// Represents as Wednesday daily type in database
        /// </summary>
        Wednesday = 8,

        /// <summary>
        /// Represents as Thursday daily type in database
        /// </summary>
        Thursday = 16,

        /// <summary>
        /// Represents as Friday daily type in database
        /// </summary>
        Friday = 32,

        /// <summary>
        /// Represents as Saturday daily type in database
        /// </summary>
        Saturday = 64
    }
}
