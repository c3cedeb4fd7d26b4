/*
 * Carries the filter and sort settings for a list of daily events. Only the start and end of the
 * date range raise change notifications.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TalroNor.Mobile.Forms.Models
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    ///   Filtering criteria for filtering Daily Events list
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DailyEventFilters : INotifyPropertyChanged
    {
        private DateTime _startDateTime;
        private DateTime _endDateTime;

        /// <summary>
        /// Fixed sort labels. SortByText is a free string, and nothing here limits it to these
        /// values.
        /// </summary>
        public const string SortStartDate    = "Start Date";
        public const string SortEndDate      = "End Date";
        public const string SortActivityType = "Activity Type";
        public const string SortOfficer      = "Officer";
        public const string SortLocation     = "Location";

        public int GroupId { get; set; }

        public int? OfficerId { get; set; }

        public int ActivityTypeId { get; set; }

        public int LocationId { get; set; }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set
            {
                // Equal values are skipped. No check keeps the start before EndDateTime.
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

        /// <summary>
        /// This and the other auto-properties raise no PropertyChanged when they change.
        /// </summary>
        public bool IncludeDeleted { get; set; }

        public bool IsDescending { get; set; }

        public string SortByText { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so the setters call it without an
        /// argument. When no listener is attached, nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
