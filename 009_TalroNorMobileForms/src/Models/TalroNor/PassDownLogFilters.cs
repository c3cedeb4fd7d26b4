using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Models.TalroNor
{
    /// <summary>
    /// Sorting and filtering chosen on the pass-down log list; the sort labels are set by the list.
    /// </summary>
    public class PassDownLogFilters
    {
        public int GroupId { get; set; }

        public bool IsDescending { get; set; }

        public string SortByText { get; set; }

        /// <summary>
        /// One of IsReadStatusOptions.
        /// </summary>
        public string IsReadStatus { get; set; }

        public List<string> IsReadStatusOptions { get; } = new List<string> { "ALL", "READ", "UNREAD" };

        public string SortTextReferenceNumber { get; set; }

        public string SortTextReportDate { get; set; }

        public string SortTextExpirationDate { get; set; }

        public string SortTextReportLocation { get; set; }

        public string SortTextGroupName { get; set; }

        public string SortTextIncidentActivityType { get; set; }

        public string SortTextReportType { get; set; }
    }
}
