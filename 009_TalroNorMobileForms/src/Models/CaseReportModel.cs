/*
 * Holds a case report's editable fields as properties set through SetProperty, on top of the
 * report data it inherits from ReportModelBase. Equals compares content: the base data first, then
 * the synopsis, location, flags, pass-down, and each date together with its visibility flag, and
 * finally the incident types. GetHashCode uses only the base hash. Clone builds a copy in which
 * nested models and most list items are cloned one by one, so edits to the copy's fields and items
 * leave this report unchanged.
 */
using System;
using System.Linq;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Common.Enums;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A case report as its tabs edit it: synopsis, dates, incident types, flags and pass-down.
    /// </summary>
    public class CaseReportModel : ReportModelBase
    {
        private DateTime _recordDate;
        private string _reportSynopsis;
        /// <summary>
        /// Starts at -1 rather than 0, so a new report carries -1 until a secondary location is
        /// set; Clone passes the value on unchanged.
        /// </summary>
        private int _secondaryLocationId = -1;
        private bool _isJuvenileRelated;
        private bool _isDomesticViolence;
        private bool _includeInPassDown;
        /// <summary>
        /// The four dates are nullable, and null means no date is set. Equals compares them with
        /// static Equals, so two nulls count as equal and null against a date does not.
        /// </summary>
        private DateTime? _passDownExpireDate;
        private DateTime? _dateReported;
        private DateTime? _occurredDate;
        private DateTime? _occurredEndDate;
        /// <summary>
        /// Each visibility flag is compared in Equals next to its date, so showing or hiding a date
        /// changes equality even when the date itself is the same.
        /// </summary>
        private bool _isDateReportedVisible;
        private bool _isOccurredDateVisible;
        private bool _isOccurredEndDateVisible;

        /// <summary>
        /// Fixed per class, so every instance reports the CaseReport kind whatever data it holds.
        /// </summary>
        public override ReportType ReportType => ReportType.CaseReport;

        public string Id { get; set; }

        public int GuardTourScheduleId { get; set; }

        /// <summary>
        /// The collection starts empty, so Clone's Select never runs on null. Its setter is
        /// private, so only this class (Clone's initializer) can swap in a new collection.
        /// </summary>
        public ObservableRangeCollection<IncidentTypeModel> IncidentTypes { get; private set; } = new ObservableRangeCollection<IncidentTypeModel>();

        public DateTime RecordDate { get => _recordDate; set => SetProperty(ref _recordDate, value); }

        public string ReportSynopsis { get => _reportSynopsis; set => SetProperty(ref _reportSynopsis, value); }

        public int SecondaryLocationId { get => _secondaryLocationId; set => SetProperty(ref _secondaryLocationId, value); }

        public bool IsJuvenileRelated { get => _isJuvenileRelated; set => SetProperty(ref _isJuvenileRelated, value); }

        public bool IsDomesticViolence { get => _isDomesticViolence; set => SetProperty(ref _isDomesticViolence, value); }

        public bool IncludeInPassDown { get => _includeInPassDown; set => SetProperty(ref _includeInPassDown, value); }

        public DateTime? PassDownExpireDate { get => _passDownExpireDate; set => SetProperty(ref _passDownExpireDate, value); }

        public DateTime? DateReported { get => _dateReported; set => SetProperty(ref _dateReported, value); }

        public DateTime? OccurredDate { get => _occurredDate; set => SetProperty(ref _occurredDate, value); }

        public DateTime? OccurredEndDate { get => _occurredEndDate; set => SetProperty(ref _occurredEndDate, value); }

        /// <summary>
        /// A date is sent with the report only while it is shown.
        /// </summary>
        public bool IsDateReportedVisible { get => _isDateReportedVisible; set => SetProperty(ref _isDateReportedVisible, value); }

        public bool IsOccurredDateVisible { get => _isOccurredDateVisible; set => SetProperty(ref _isOccurredDateVisible, value); }

        public bool IsOccurredEndDateVisible { get => _isOccurredEndDateVisible; set => SetProperty(ref _isOccurredEndDateVisible, value); }

        /// <summary>
        /// Id, RecordDate and GuardTourScheduleId are not part of this comparison, so two reports
        /// differing only in them are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Also rejects null and other types before any field is read.
            if (!(obj is CaseReportModel other))
                return false;

            if (ReferenceEquals(other, this))
                return true;

            // base.Equals runs first and covers the inherited data. IsConfidential is declared
            // outside this class but compared here. Static Equals treats a null synopsis as equal
            // to another null synopsis.
            return base.Equals(obj)
                   && Equals(ReportSynopsis, other.ReportSynopsis)
                   && SecondaryLocationId == other.SecondaryLocationId
                   && IsConfidential == other.IsConfidential
                   && IsJuvenileRelated == other.IsJuvenileRelated
                   && IsDomesticViolence == other.IsDomesticViolence
                   && IncludeInPassDown == other.IncludeInPassDown
                   && Equals(PassDownExpireDate, other.PassDownExpireDate)
                   && IsDateReportedVisible == other.IsDateReportedVisible && Equals(DateReported, other.DateReported)
                   && IsOccurredDateVisible == other.IsOccurredDateVisible && Equals(OccurredDate, other.OccurredDate)
                   && IsOccurredEndDateVisible == other.IsOccurredEndDateVisible && Equals(OccurredEndDate, other.OccurredEndDate)
                   && CollectionEquals(IncidentTypes, other.IncidentTypes);
        }

        /// <summary>
        /// Only the base hash is used, so fields compared solely in this Equals do not change the
        /// hash code. Two reports differing only in them share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A copy whose nested models and collections are copied item by item, so edits to the
        /// copy do not reach this report.
        /// </summary>
        public CaseReportModel Clone()
        {
            // Null Group, Officer, Disposition or address stay null through ?.Clone(). Contacts,
            // Vehicles, Properties, DigitalMedia and ReportNarratives must be non-null, because
            // Select on a null sequence throws. DigitalMediaBaseList gets a new collection holding
            // the same items, uncloned, so those items are shared with this report.
            return new CaseReportModel
            {
                Id = Id,
                ReportId = ReportId,
                ReferenceNumber = ReferenceNumber,
                TrackingNumber = TrackingNumber,
                ReportOfflineNumber = ReportOfflineNumber,
                ReportStatus = ReportStatus,
                Group = Group?.Clone(),
                Officer = Officer?.Clone(),
                Disposition = Disposition?.Clone(),
                LocationAddressModel = LocationAddressModel?.Clone(),
                LocationId = LocationId,
                IsMultipleFieldAddress = IsMultipleFieldAddress,
                IsConfidential = IsConfidential,
                GuardTourScheduleId = GuardTourScheduleId,
                RecordDate = RecordDate,
                ReportSynopsis = ReportSynopsis,
                SecondaryLocationId = SecondaryLocationId,
                IsJuvenileRelated = IsJuvenileRelated,
                IsDomesticViolence = IsDomesticViolence,
                IncludeInPassDown = IncludeInPassDown,
                PassDownExpireDate = PassDownExpireDate,
                DateReported = DateReported,
                OccurredDate = OccurredDate,
                OccurredEndDate = OccurredEndDate,
                IsDateReportedVisible = IsDateReportedVisible,
                IsOccurredDateVisible = IsOccurredDateVisible,
                IsOccurredEndDateVisible = IsOccurredEndDateVisible,
                IncidentTypes = new ObservableRangeCollection<IncidentTypeModel>(IncidentTypes.Select(x => x.Clone())),
                Contacts = new ObservableRangeCollection<ContactModel>(Contacts.Select(x => x.Clone())),
                Vehicles = new ObservableRangeCollection<VehicleModel>(Vehicles.Select(x => x.Clone())),
                Properties = new ObservableRangeCollection<PropertyModel>(Properties.Select(x => x.Clone())),
                DigitalMedia = new ObservableRangeCollection<DigitalMediaModel>(DigitalMedia.Select(x => x.Clone())),
                DigitalMediaBaseList = new ObservableRangeCollection<TELRETIA.Portable.DTO.DigitalMediaBase>(DigitalMediaBaseList),
                ReportNarratives = new ObservableRangeCollection<ReportNarrativeModel>(ReportNarratives.Select(x => x.Clone()))
            };
        }
    }
}
