namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Filtering and sorting criteria of a report search list (case reports, citations).
    /// </summary>
    public abstract class ReportFilters : DateRangeFilters
    {
        private string _referenceNumber;
        private bool _includeDeleted;

        public int GroupId { get; set; }

        public int? OfficerId { get; set; }

        public int LocationId { get; set; }

        public string ReferenceNumber
        {
            get => _referenceNumber;
            set => SetProperty(ref _referenceNumber, value);
        }

        public bool IncludeDeleted
        {
            get => _includeDeleted;
            set => SetProperty(ref _includeDeleted, value);
        }

        /// <summary>
        /// The sort option labels; the reference number one takes the field caption.
        /// </summary>
        public string SortTextReportDate { get; set; }

        public string SortTextReferenceNumber { get; set; }
    }
}
