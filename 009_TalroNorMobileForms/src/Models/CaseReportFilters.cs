using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Filtering and sorting criteria of the case report search list.
    /// </summary>
    public class CaseReportFilters : INotifyPropertyChanged
    {
        private string _referenceNumber;
        private DateTime _startDateTime;
        private DateTime _endDateTime;
        private bool _includeDeleted;

        public int GroupId { get; set; }

        public int? OfficerId { get; set; }

        public int LocationId { get; set; }

        public string ReferenceNumber
        {
            get => _referenceNumber;
            set => SetProperty(ref _referenceNumber, value);
        }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set => SetProperty(ref _startDateTime, value);
        }

        public DateTime EndDateTime
        {
            get => _endDateTime;
            set => SetProperty(ref _endDateTime, value);
        }

        public bool IncludeDeleted
        {
            get => _includeDeleted;
            set => SetProperty(ref _includeDeleted, value);
        }

        public bool IsDescending { get; set; }

        public string SortByText { get; set; }

        /// <summary>
        /// The sort option labels; the reference number and officer ones take the field captions.
        /// </summary>
        public string SortTextReportDate { get; set; }

        public string SortTextReferenceNumber { get; set; }

        public string SortTextOfficer { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
