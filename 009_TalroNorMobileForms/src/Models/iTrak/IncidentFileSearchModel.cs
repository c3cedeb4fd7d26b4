using System;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// One row of the incident file search results.
    /// </summary>
    public class IncidentFileSearchModel
    {
        public string IncidentFileId { get; set; }

        public string Number { get; set; }

        /// <summary>
        /// The occurred date in the user's date and time formats; IncidentFileDateTime keeps the
        /// value the list is sorted by.
        /// </summary>
        public string IncidentFileFormattedDateTime { get; set; }

        public DateTime IncidentFileDateTime { get; set; }

        public string CreatedBy { get; set; }

        public string IncidentType { get; set; }

        public string Specific { get; set; }

        public string Category { get; set; }

        public string Status { get; set; }
    }
}
