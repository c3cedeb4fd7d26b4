namespace TELRETIA.Portable.Common.Enums
{
    /// <summary>
    /// Enumeration to define the notification types that we support
    /// </summary>
    public enum GuardTourAlertNotificationType
    {
        /// <summary>
        /// An alert going over the threshhold for incomplete patrols (missed one)
        /// </summary>
        Incomplete,

        /// <summary>
        /// An Alert indicating the patrol has not been started on time
        /// </summary>
        NotStartedOnTime,

        /// <summary>
        /// An Alert indicating the patrol has not been completed on time
        /// </summary>
        NotCompletedOnTime,

        /// <summary>
        /// An Alert indicating the patrol has been started
        /// </summary>
        Started,

        /// <summary>
        /// An Alert indicating the patrol has been completed
        /// </summary>
        Completed,

        /// <summary>
        /// An Alert indicating the patrol has been paused
        /// </summary>
        Paused
    }
}
