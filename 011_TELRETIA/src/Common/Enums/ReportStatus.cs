namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Status of a report
    /// </summary>
    public enum ReportStatus
    {
        /// <summary>
        /// No report started
        /// </summary>
        NotStarted = 100,
        /// <summary>
        /// Writing the report
        /// </summary>
        InProgress = 102,
        /// <summary>
        /// To be reviewed (by report manager)
        /// </summary>
        ToReview = 105,
        /// <summary>
        /// Signed, done, finished.
        /// </summary>
        Closed = 110,
        /// <summary>
        /// Deprecated status (0) that an older server may still send
        /// </summary>
        Pending = 0,
        /// <summary>
        /// Submitted and waiting for its lock
        /// </summary>
        PendingLock = 101,
        /// <summary>
        /// Entered for a group rather than by the officer it names (offline citations)
        /// </summary>
        GroupEntry = 103,
        /// <summary>
        /// Approved by the reviewer
        /// </summary>
        Approved = 115
    }
}
