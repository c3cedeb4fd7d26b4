namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Negative values mark reporting attached to a screen rather than a listed report page.
    /// </summary>
    public enum AdminReports
    {
        /// <summary>
        /// Zero stands for no report and is the default for an unset field.
        /// </summary>
        None = 0,

        CitationReporting = 24,

        AdminReporting = 100,

        DailyEvents = 16,

		DispatchCallReport = 142,

        TrainingReporting = 119,

        IncidentCount = 17,

        PropertyReporting = 101,

        StatscanReporting = 122,

        UCRReporting = 34,

        /// <summary>
        /// Citation Payment Reporting (attached to Citation screen)
        /// </summary>
        CitationPaymentReporting = -1,

        /// <summary>
        /// Reporting attached to case report
        /// </summary>
        DrStrongReporting = -3
    }
}
