using System;
using TELRETIA.Common.Enums;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Models.TalroNor
{
    /// <summary>
    /// A BOLO (be on the lookout) bulletin, as its list and tabs show it.
    /// </summary>
    public class BoloModel : ReportModelBase
    {
        private bool _isRead;
        private DateTime? _readDate;

        public override ReportType ReportType => ReportType.BoloReport;

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.BoloReportMain;

        public DateTime RecordDate { get; set; }

        public DateTime? ReleaseDate { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public int BoloTypeId { get; set; }

        public string BoloType { get; set; }

        public string GeneratedAsResultOf { get; set; }

        public string ActionPlan { get; set; }

        public string ActionTaken { get; set; }

        /// <summary>
        /// Whether the signed-in officer has read the bulletin.
        /// </summary>
        public bool IsRead
        {
            get => _isRead;
            set
            {
                if (_isRead == value)
                    return;

                _isRead = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsReadColor));
            }
        }

        public DateTime? ReadDate { get => _readDate; set { _readDate = value; OnPropertyChanged(); } }

        /// <summary>
        /// Marks an unread bulletin in the list.
        /// </summary>
        public Color IsReadColor => IsRead ? Color.Transparent : Color.DarkOrange;

        public bool HasFormattedReleaseDate => ReleaseDate.HasValue;

        public string FormattedReleaseDate => GroupDateFormat.Format(ReleaseDate, GroupId);
    }
}
