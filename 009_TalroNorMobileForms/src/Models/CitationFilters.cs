namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Filtering and sorting criteria of the citation search list.
    /// </summary>
    public class CitationFilters : ReportFilters
    {
        /// <summary>
        /// The labels of the sorts by names, violation and plate; the violation and plate ones take
        /// the field captions.
        /// </summary>
        public string SortTextContacts { get; set; }

        public string SortTextViolation { get; set; }

        public string SortTextVehiclePlate { get; set; }
    }
}
