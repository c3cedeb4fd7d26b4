namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// Filtering criteria of the incident file search: the occurred-date range and the sort.
    /// </summary>
    public class IncidentFileFilters : DateRangeFilters
    {
        /// <summary>
        /// The label of the sort by the incident file's occurred date.
        /// </summary>
        public string SortTextIncidentFileDate { get; set; }
    }
}
