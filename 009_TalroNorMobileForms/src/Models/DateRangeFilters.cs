/*
 * Holds a search list's date range and sort. Setting either date raises PropertyChanged with that
 * property's name, but only when the value really changes. IsDescending and SortByText change
 * without any notice.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Filtering criteria of a search list by a date range, and its sort.
    /// </summary>
    public abstract class DateRangeFilters : INotifyPropertyChanged
    {
        private DateTime _startDateTime;
        private DateTime _endDateTime;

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

        public bool IsDescending { get; set; }

        public string SortByText { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // This is the static object.Equals, so setting the same date again raises nothing;
            // CallerMemberName supplies the calling property's name.
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
