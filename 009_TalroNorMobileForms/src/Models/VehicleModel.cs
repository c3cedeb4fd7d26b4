/*
 * Holds one vehicle of a report as bindable state. Editable fields raise change notices through
 * SetProperty, and some setters also announce values derived from them: HasPermits,
 * HasDigitalMedia, DigitalMediaSource and the tow entry views. Tow details live in
 * VehicleTowInformation, whose first entry is the one edited, and turning IsVehicleTowed on
 * creates that entry when the list is empty. Clone copies the vehicle with fresh tow entries, and
 * Equals compares the identity values, the editable fields and the tow entries pair by pair, so a
 * clone can be checked against its source for edits. GetHashCode uses only the identity values.
 */
using System;
using System.IO;
using System.Linq;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;
using TELRETIA.Dto;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A vehicle on a report, with its tow information and photo.
    /// </summary>
    public class VehicleModel : BaseModel
    {
        private string _plate;
        private AutoCompleteObject _plateType = AutoCompleteObject.Default;
        private string _plateState;
        private string _plateExpiration;
        private string _vin;
        private int? _vehicleYear;
        private AutoCompleteObject _vehicleMake = AutoCompleteObject.Default;
        private string _model;
        private AutoCompleteObject _vehicleColor = AutoCompleteObject.Default;
        private AutoCompleteObject _vehicleStyle = AutoCompleteObject.Default;
        private AutoCompleteObject _owner = AutoCompleteObject.Default;
        private bool? _isDamaged;
        private string _damage;
        private string _insuranceCompany;
        private string _insurancePolicyNumber;
        private DateTime? _expiryDate;
        private string _permitNumber;
        private bool? _isPrintInCitation;
        private string _note;
        private bool _isVehicleTowed;
        private string _digitalMedia;

        public VehicleModel()
        {
        }

        /// <summary>
        /// Sets only the group and the report. Id stays null until it is assigned, and that null is
        /// also the VehicleId a tow entry created by IsVehicleTowed receives.
        /// </summary>
        public VehicleModel(int groupId, string reportId)
        {
            GroupId = groupId;
            ReportId = reportId;
        }

        public int? Id { get; set; }

        public Guid ReferenceId { get; set; }

        public string ReportId { get; set; }

        public int GroupId { get; set; }

        public bool? IsInactive { get; set; }

        public DateTime RecordDate { get; set; }

        public int Recorder { get; set; }

        public bool IsCreatedOffline { get; set; }

        public int SqliteId { get; set; }

        public int ParentSqliteId { get; set; }

        public int OwnerSqliteId { get; set; }

        public int? EntityId { get; set; }

        public int? MasterVehicleId { get; set; }

        public MasterVehicle MasterVehicle { get; set; }

        /// <summary>
        /// The stored permit numbers, as text.
        /// </summary>
        public string PermitNumbersCache { get; set; }

        /// <summary>
        /// Not compared in Equals, so setting it alone leaves a clone equal to its source.
        /// </summary>
        public bool DigitalMediaHasBeenChanged { get; set; }

        public string Plate { get => _plate; set => SetProperty(ref _plate, value); }

        public AutoCompleteObject PlateType { get => _plateType; set => SetProperty(ref _plateType, value); }

        public string PlateState { get => _plateState; set => SetProperty(ref _plateState, value); }

        public string PlateExpiration { get => _plateExpiration; set => SetProperty(ref _plateExpiration, value); }

        public string Vin { get => _vin; set => SetProperty(ref _vin, value); }

        public int? VehicleYear { get => _vehicleYear; set => SetProperty(ref _vehicleYear, value); }

        public AutoCompleteObject VehicleMake { get => _vehicleMake; set => SetProperty(ref _vehicleMake, value); }

        public string Model { get => _model; set => SetProperty(ref _model, value); }

        public AutoCompleteObject VehicleColor { get => _vehicleColor; set => SetProperty(ref _vehicleColor, value); }

        public AutoCompleteObject VehicleStyle { get => _vehicleStyle; set => SetProperty(ref _vehicleStyle, value); }

        /// <summary>
        /// The contact owning the vehicle.
        /// </summary>
        public AutoCompleteObject Owner { get => _owner; set => SetProperty(ref _owner, value); }

        public bool? IsDamaged { get => _isDamaged; set => SetProperty(ref _isDamaged, value); }

        public string Damage { get => _damage; set => SetProperty(ref _damage, value); }

        public string InsuranceCompany { get => _insuranceCompany; set => SetProperty(ref _insuranceCompany, value); }

        public string InsurancePolicyNumber { get => _insurancePolicyNumber; set => SetProperty(ref _insurancePolicyNumber, value); }

        public DateTime? ExpiryDate { get => _expiryDate; set => SetProperty(ref _expiryDate, value); }

        public string PermitNumber
        {
            get => _permitNumber;
            set
            {
                // HasPermits is announced only when SetProperty reports a change.
                if (SetProperty(ref _permitNumber, value))
                    OnPropertyChanged(nameof(HasPermits));
            }
        }

        /// <summary>
        /// Permit text that is only whitespace counts as no permit.
        /// </summary>
        public bool HasPermits => !string.IsNullOrWhiteSpace(PermitNumber);

        /// <summary>
        /// Year, color, make and model on one line, as a search result shows them.
        /// </summary>
        public string DescriptorString => string.Join(" ", new[] { VehicleYear?.ToString(), VehicleColor?.AutoCompleteObjectText, VehicleMake?.AutoCompleteObjectText, Model }
            .Where(part => !string.IsNullOrWhiteSpace(part) && part != AutoCompleteObject.Default.AutoCompleteObjectText));

        /// <summary>
        /// DescriptorString drops null or blank parts and any part equal to the default lookup's
        /// text, then joins the rest with single spaces. For example, year 2015, an unset color,
        /// make "Ford" and model "Focus" give "2015 Ford Focus". With nothing set the string is
        /// empty, so this is false.
        /// </summary>
        public bool HasDescriptors => !string.IsNullOrWhiteSpace(DescriptorString);

        /// <summary>
        /// The field-definition page a search result's captions come from.
        /// </summary>
        public int VehicleSearchReviewFieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.VehicleSearchReview;

        public bool? IsPrintInCitation { get => _isPrintInCitation; set => SetProperty(ref _isPrintInCitation, value); }

        public string Note { get => _note; set => SetProperty(ref _note, value); }

        /// <summary>
        /// Turning it on gives the vehicle a tow entry to fill in when it has none.
        /// </summary>
        public bool IsVehicleTowed
        {
            get => _isVehicleTowed;
            set
            {
                // Returns early when SetProperty reports no change, so setting true twice adds at
                // most one tow entry.
                if (!SetProperty(ref _isVehicleTowed, value))
                    return;

                // Turning the flag off keeps any existing entries, and turning it on when entries
                // already exist adds nothing.
                if (value && VehicleTowInformation.Count == 0)
                {
                    // The new entry takes the vehicle's current Id and Recorder; for a vehicle
                    // built with the two-argument constructor and no Id yet, VehicleId is null.
                    VehicleTowInformation.Add(new VehicleTowInformation { VehicleId = Id, Recorder = Recorder });
                    // Both derived values read the list, so they are announced after the Add.
                    OnPropertyChanged(nameof(CurrentTowInformation));
                    OnPropertyChanged(nameof(HasTowInformation));
                }
            }
        }

        /// <summary>
        /// The setter is private and only Clone replaces the collection, so handlers attached to
        /// this collection stay with this vehicle and not with a clone.
        /// </summary>
        public ObservableRangeCollection<VehicleTowInformation> VehicleTowInformation { get; private set; } = new ObservableRangeCollection<VehicleTowInformation>();

        public bool HasTowInformation => VehicleTowInformation.Count > 0;

        /// <summary>
        /// The tow entry the screens edit: the vehicle's first.
        /// </summary>
        public VehicleTowInformation CurrentTowInformation => VehicleTowInformation.FirstOrDefault();

        /// <summary>
        /// Not compared in Equals; Clone puts the same history objects into a new collection.
        /// </summary>
        public ObservableRangeCollection<VehicleHistory> VehicleHistoriesList { get; private set; } = new ObservableRangeCollection<VehicleHistory>();

        /// <summary>
        /// The vehicle's photo, base64 encoded.
        /// </summary>
        public string DigitalMedia
        {
            get => _digitalMedia;
            set
            {
                if (!SetProperty(ref _digitalMedia, value))
                    return;

                OnPropertyChanged(nameof(HasDigitalMedia));
                OnPropertyChanged(nameof(DigitalMediaSource));
            }
        }

        public bool HasDigitalMedia => !string.IsNullOrWhiteSpace(DigitalMedia);

        public ImageSource DigitalMediaSource
        {
            get
            {
                // Without a photo the source is null rather than an empty image.
                if (!HasDigitalMedia)
                    return null;

                // The text is decoded again on each read of DigitalMediaSource; text that is not
                // valid base64 makes Convert.FromBase64String throw a FormatException here.
                var bytes = Convert.FromBase64String(DigitalMedia);
                // The factory opens a new MemoryStream over the same decoded bytes each time it is
                // called, so the source can be read more than once.
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            }
        }

        /// <summary>
        /// A copy whose tow entries are copied too, so edits to the copy do not reach this vehicle.
        /// </summary>
        public VehicleModel Clone()
        {
            // Starts from ShallowCopy, then gives the clone its own collections. Tow entries are
            // rebuilt one by one, so editing the clone's current tow entry leaves this vehicle's
            // entry untouched. Histories go into a new collection that holds the same objects.
            var clone = ShallowCopy<VehicleModel>();
            clone.VehicleTowInformation = new ObservableRangeCollection<VehicleTowInformation>(VehicleTowInformation.Select(CloneTowInformation));
            clone.VehicleHistoriesList = new ObservableRangeCollection<VehicleHistory>(VehicleHistoriesList);
            return clone;
        }

        public override bool Equals(object obj)
        {
            // Anything that is not a VehicleModel, null included, is unequal.
            if (!(obj is VehicleModel other))
                return false;

            // Compares the identity values, the editable fields, IsVehicleTowed, the photo and the
            // tow entries. GroupId, RecordDate, Recorder, the Sqlite ids, MasterVehicle,
            // PermitNumbersCache, DigitalMediaHasBeenChanged and the histories are left out. The
            // count check is needed because Zip stops at the shorter list: without it, a vehicle
            // with tow entries [A] would equal one with [A, B].
            return Equals(Id, other.Id)
                   && ReferenceId == other.ReferenceId
                   && Equals(ReportId, other.ReportId)
                   && Equals(IsInactive, other.IsInactive)
                   && Equals(EntityId, other.EntityId)
                   && Equals(MasterVehicleId, other.MasterVehicleId)
                   && Equals(Plate, other.Plate)
                   && Equals(PlateType, other.PlateType)
                   && Equals(PlateState, other.PlateState)
                   && Equals(PlateExpiration, other.PlateExpiration)
                   && Equals(Vin, other.Vin)
                   && Equals(VehicleYear, other.VehicleYear)
                   && Equals(VehicleMake, other.VehicleMake)
                   && Equals(Model, other.Model)
                   && Equals(VehicleColor, other.VehicleColor)
                   && Equals(VehicleStyle, other.VehicleStyle)
                   && Equals(Owner, other.Owner)
                   && Equals(IsDamaged, other.IsDamaged)
                   && Equals(Damage, other.Damage)
                   && Equals(InsuranceCompany, other.InsuranceCompany)
                   && Equals(InsurancePolicyNumber, other.InsurancePolicyNumber)
                   && Equals(ExpiryDate, other.ExpiryDate)
                   && Equals(PermitNumber, other.PermitNumber)
                   && Equals(IsPrintInCitation, other.IsPrintInCitation)
                   && Equals(Note, other.Note)
                   && IsVehicleTowed == other.IsVehicleTowed
                   && Equals(DigitalMedia, other.DigitalMedia)
                   && VehicleTowInformation.Count == other.VehicleTowInformation.Count
                   && VehicleTowInformation.Zip(other.VehicleTowInformation, TowInformationEquals).All(x => x);
        }

        public override int GetHashCode()
        {
            // Uses only values that Equals also compares, so equal vehicles share a hash.
            return HashCode.Combine(Id, ReferenceId, ReportId);
        }

        /// <summary>
        /// Copies only the properties listed here into a new object; this is the per-entry step of
        /// Clone.
        /// </summary>
        private static VehicleTowInformation CloneTowInformation(VehicleTowInformation tow)
        {
            return new VehicleTowInformation
            {
                SqliteId = tow.SqliteId,
                ParentSqliteId = tow.ParentSqliteId,
                IsInactive = tow.IsInactive,
                RecordDate = tow.RecordDate,
                Recorder = tow.Recorder,
                VehicleId = tow.VehicleId,
                Address = tow.Address,
                TowTruckCompany = tow.TowTruckCompany,
                TowTruckPlate = tow.TowTruckPlate,
                TowTruckDriver = tow.TowTruckDriver,
                Note = tow.Note
            };
        }

        /// <summary>
        /// Compares only the address, company, plate, driver and note. SqliteId, ParentSqliteId,
        /// IsInactive, RecordDate, Recorder and VehicleId are ignored, so two entries with the same
        /// details but different ids count as equal.
        /// </summary>
        private static bool TowInformationEquals(VehicleTowInformation first, VehicleTowInformation second)
        {
            return Equals(first.Address, second.Address)
                   && Equals(first.TowTruckCompany, second.TowTruckCompany)
                   && Equals(first.TowTruckPlate, second.TowTruckPlate)
                   && Equals(first.TowTruckDriver, second.TowTruckDriver)
                   && Equals(first.Note, second.Note);
        }
    }
}
