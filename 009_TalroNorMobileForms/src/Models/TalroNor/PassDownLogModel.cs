/*
 * Holds one pass-down log entry for the list as plain data plus derived display values. Setting
 * IsRead also announces IsReadColor, and the two date texts are formatted for the entry's group by
 * GroupDateFormat.
 */
using System;
using Common.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Models.TalroNor
{
    /// <summary>
    /// A report or daily event passed down to the officers coming on shift.
    /// </summary>
    public class PassDownLogModel : BaseModel
    {
        private bool _isRead;

        public string ReportId { get; set; }

        public ReportType Type { get; set; }

        public string ReferenceNumber { get; set; }

        public string Location { get; set; }

        public string IncidentActivityType { get; set; }

        public DateTime RecordDate { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public int GroupId { get; set; }

        public string GroupName { get; set; }

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.ReportSearchMain;

        public bool IsRead
        {
            get => _isRead;
            set
            {
                // IsReadColor is announced only when SetProperty reports a change, so setting the
                // same value again raises nothing.
                if (SetProperty(ref _isRead, value))
                    OnPropertyChanged(nameof(IsReadColor));
            }
        }

        /// <summary>
        /// Marks an unread entry in the list.
        /// </summary>
        public Color IsReadColor => IsRead ? Color.Transparent : Color.DarkOrange;

        /// <summary>
        /// A RecordDate left at default(DateTime) counts as unset and hides the formatted date.
        /// </summary>
        public bool HasFormattedRecordDate => RecordDate != default;

        public string FormattedRecordDate => GroupDateFormat.Format(RecordDate, GroupId);

        public bool HasFormattedExpirationDate => ExpirationDate.HasValue;

        /// <summary>
        /// ExpirationDate is passed as nullable; HasFormattedExpirationDate is what separates a
        /// missing date from a set one.
        /// </summary>
        public string FormattedExpirationDate => GroupDateFormat.Format(ExpirationDate, GroupId);
    }
}
