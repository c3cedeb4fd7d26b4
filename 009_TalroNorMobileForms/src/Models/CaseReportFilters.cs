namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Filtering and sorting criteria of the case report search list.
    /// </summary>
    public class CaseReportFilters : ReportFilters
    {
        /// <summary>
        /// The label of the sort by officer, the field caption.
        /// </summary>
        public string SortTextOfficer { get; set; }
    }
}
