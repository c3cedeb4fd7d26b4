namespace TELRETIA.Portable.Common.Enums.Licensing
{
    /// <summary>
    /// Report Ids that need to be set to a feature license
    /// </summary>
    public enum AdminReportType
    {
        /// <summary>
        /// Codes are explicit and sparse, so a new member needs an explicit value, checked against
        /// the list.
        /// </summary>
        DailyEvents = 16,
        IncidentCount = 17,
        CitationReporting = 24,
        UCRReporting = 34,
        AdminReporting = 100,
        PropertyReporting = 101,
        TrainingReporting = 119,
        StatscanReporting = 122,
        /// <summary>
        /// Uses Module License
        /// </summary>
        DispatchCallReport = 142
    }
}
