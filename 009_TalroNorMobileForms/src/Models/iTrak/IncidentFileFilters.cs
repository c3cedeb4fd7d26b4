using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TalroNor.Mobile.Forms.Models.iTrak
{
    /// <summary>
    /// Filtering criteria of the incident file search: the occurred-date range and the sort.
    /// </summary>
    public class IncidentFileFilters : INotifyPropertyChanged
    {
        private DateTime _startDateTime;
        private DateTime _endDateTime;

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set
            {
                if (_startDateTime == value)
                    return;
                _startDateTime = value;
                OnPropertyChanged();
            }
        }

        public DateTime EndDateTime
        {
            get => _endDateTime;
            set
            {
                if (_endDateTime == value)
                    return;
                _endDateTime = value;
                OnPropertyChanged();
            }
        }

        public bool IsDescending { get; set; }

        public string SortByText { get; set; }

        /// <summary>
        /// The label of the sort by the incident file's occurred date.
        /// </summary>
        public string SortTextIncidentFileDate { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
