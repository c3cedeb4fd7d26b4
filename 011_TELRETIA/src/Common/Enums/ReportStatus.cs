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
        Closed = 110
    }
}
