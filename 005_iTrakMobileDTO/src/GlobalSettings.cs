namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Settings of the iTrak installation.
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// Idle time, in seconds, after which the user is logged off.
        /// </summary>
        public int AutoLogoffTimeout { get; set; }
        public int MaxFileSize { get; set; }

        /// <summary>
        /// Whether a daily log's media is copied into an incident file made from it: "Always Copy
        /// Media", "Promt User" or another value for never.
        /// </summary>
        public string CopyDailyLogMediaOption { get; set; }
        public bool MakeContactsGlobal { get; set; }
        public bool MakePersonnelGlobal { get; set; }
        public bool MakeSubjectsGlobal { get; set; }
        public bool AllowDirectIncidentCreation { get; set; }
        public bool AllowMobileAppToEditRecords { get; set; }
        public bool IncidentFileNarrativeTitleOn { get; set; }
        public bool IncidentFileNarrativeTitleFreeTextOn { get; set; }
    }
}
