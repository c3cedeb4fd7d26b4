namespace TELRETIA.Portable.Common.Utilities
{
    /// <summary>
    /// Contains flags used to configure what is added to email/notification /sendmail message the user is about to send
    /// </summary>
    public static class ReportMessageSetupFlags
    {
        /// <summary>
        /// Single field for email message attach non Image DM as files in message (set to true or false)    
        /// </summary>
        public const string AttachNonImageDM = "AttachNonImageDM";

		/// <summary>
        /// Single field for email message include Synopsis (set to true or false)    
        /// </summary>
        public const string IncludeSynopsis = "IncludeSynopsis";

		/// <summary>
        /// Single field for email message include Action Taken (set to true or false)    
        /// </summary>
        public const string IncludeActionTaken = "IncludeActionTaken";

		/// <summary>
        /// Single field for email message include Action Plan (set to true or false)    
        /// </summary>
        public const string IncludeActionPlan = "IncludeActionPlan";

		/// <summary>
        /// Single field for email message include Action BOLO Generated As Result Of (set to true or false)    
        /// </summary>
        public const string IncludeBoloGeneratedAsResultOf = "IncludeBOLOGeneratedAsResultOf";

		/// <summary>
		/// Single field for email message include Narrative (set to true or false)    
		/// </summary>
		public const string IncludeNarrative = "IncludeNarrative";
	}
}
