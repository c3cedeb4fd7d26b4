namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// Filtering criteria of the daily log search: the occurred-date range and the sort.
    /// </summary>
    public class DailyLogFilters : DateRangeFilters
    {
        /// <summary>
        /// The label of the sort by the daily log's occurred date.
        /// </summary>
        public string SortTextDailyLogDate { get; set; }
    }
}
