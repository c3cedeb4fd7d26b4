/*
 * Holds one property item of a report as bindable state: the editable fields sit behind
 * SetProperty so their changes are announced, while identity and bookkeeping values such as
 * PropertyId, ReportId and RecordDate are plain auto-properties. Setting DigitalMedia also
 * announces HasDigitalMedia, which is derived from it. Clone returns a ShallowCopy of the item.
 * Equals compares the identity values and every editable field, so a clone can be compared with
 * its source to tell whether an edit changed anything. GetHashCode uses only the three identity
 * values.
 */
using System;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A property item on a report.
    /// </summary>
    public class PropertyModel : BaseModel
    {
        private string _description;
        private string _brand;
        private string _model;
        private string _barcodeUpc;
        private string _serialNumber;
        private string _size;
        private decimal? _value;
        private int? _quantity;
        private string _note;
        private bool _isDamaged;
        private string _damage;
        private decimal? _recoveredValue;
        private DateTime? _recoveredDate;
        private string _propertyReferenceNo;
        /// <summary>
        /// The six lookup fields start as AutoCompleteObject.Default instead of null, so an item
        /// that was never filled in still holds an object in each of them, and Equals compares
        /// those defaults.
        /// </summary>
        private AutoCompleteObject _propertyType = AutoCompleteObject.Default;
        private AutoCompleteObject _propertyCategory = AutoCompleteObject.Default;
        private AutoCompleteObject _propertyDisposition = AutoCompleteObject.Default;
        private AutoCompleteObject _propertyColor = AutoCompleteObject.Default;
        private AutoCompleteObject _ownerShip = AutoCompleteObject.Default;
        private AutoCompleteObject _ucrPropertyCode = AutoCompleteObject.Default;
        private string _digitalMedia;

        public int PropertyId { get; set; }

        public Guid ReferenceId { get; set; }

        public string ReportId { get; set; }

        public int GroupId { get; set; }

        public bool IsInactive { get; set; }

        public DateTime RecordDate { get; set; }

        public int Recorder { get; set; }

        public bool IsCreatedOffline { get; set; }

        public bool IsPropertyOnHand { get; set; }

        public string PropertyOnHandLocation { get; set; }

        /// <summary>
        /// True for an item found by a search of other reports, shown read-only until it is added.
        /// </summary>
        public bool IsForReportSearchResults { get; set; }

        /// <summary>
        /// Not part of Equals, like the other plain flags here, so setting it alone leaves a clone
        /// equal to its source.
        /// </summary>
        public bool DigitalMediaHasBeenChanged { get; set; }

        public string Description { get => _description; set => SetProperty(ref _description, value); }

        public string Brand { get => _brand; set => SetProperty(ref _brand, value); }

        public string Model { get => _model; set => SetProperty(ref _model, value); }

        public string BarcodeUpc { get => _barcodeUpc; set => SetProperty(ref _barcodeUpc, value); }

        public string SerialNumber { get => _serialNumber; set => SetProperty(ref _serialNumber, value); }

        public string Size { get => _size; set => SetProperty(ref _size, value); }

        /// <summary>
        /// Equals compares this as a boxed decimal, so 1.0 and 1.00 count as equal, and null equals
        /// only null.
        /// </summary>
        public decimal? Value { get => _value; set => SetProperty(ref _value, value); }

        public int? Quantity { get => _quantity; set => SetProperty(ref _quantity, value); }

        public string Note { get => _note; set => SetProperty(ref _note, value); }

        public bool IsDamaged { get => _isDamaged; set => SetProperty(ref _isDamaged, value); }

        public string Damage { get => _damage; set => SetProperty(ref _damage, value); }

        public decimal? RecoveredValue { get => _recoveredValue; set => SetProperty(ref _recoveredValue, value); }

        public DateTime? RecoveredDate { get => _recoveredDate; set => SetProperty(ref _recoveredDate, value); }

        public string PropertyReferenceNo { get => _propertyReferenceNo; set => SetProperty(ref _propertyReferenceNo, value); }

        public AutoCompleteObject PropertyType { get => _propertyType; set => SetProperty(ref _propertyType, value); }

        public AutoCompleteObject PropertyCategory { get => _propertyCategory; set => SetProperty(ref _propertyCategory, value); }

        public AutoCompleteObject PropertyDisposition { get => _propertyDisposition; set => SetProperty(ref _propertyDisposition, value); }

        public AutoCompleteObject PropertyColor { get => _propertyColor; set => SetProperty(ref _propertyColor, value); }

        public AutoCompleteObject OwnerShip { get => _ownerShip; set => SetProperty(ref _ownerShip, value); }

        public AutoCompleteObject UcrPropertyCode { get => _ucrPropertyCode; set => SetProperty(ref _ucrPropertyCode, value); }

        /// <summary>
        /// The item's photo, base64 encoded.
        /// </summary>
        public string DigitalMedia
        {
            get => _digitalMedia;
            // HasDigitalMedia is announced only when SetProperty reports that the value changed;
            // setting the same string again raises nothing.
            set
            {
                if (SetProperty(ref _digitalMedia, value))
                    OnPropertyChanged(nameof(HasDigitalMedia));
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only string counts as no photo.
        /// </summary>
        public bool HasDigitalMedia => !string.IsNullOrWhiteSpace(DigitalMedia);

        /// <summary>
        /// Returns ShallowCopy's result unchanged; nothing further is copied here.
        /// </summary>
        public PropertyModel Clone()
        {
            return ShallowCopy<PropertyModel>();
        }

        /// <summary>
        /// Compares the identity values (PropertyId, ReferenceId, ReportId, IsInactive) and then
        /// every editable field, stopping at the first difference. GroupId, RecordDate, Recorder,
        /// the offline, on-hand and search-result flags, PropertyOnHandLocation and
        /// DigitalMediaHasBeenChanged are left out. The static Equals calls treat two nulls as
        /// equal and a null against a value as different, so an item with Brand null and one with
        /// Brand as an empty string are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PropertyModel other
                   && PropertyId == other.PropertyId
                   && ReferenceId == other.ReferenceId
                   && Equals(ReportId, other.ReportId)
                   && IsInactive == other.IsInactive
                   && Equals(Description, other.Description)
                   && Equals(Brand, other.Brand)
                   && Equals(Model, other.Model)
                   && Equals(BarcodeUpc, other.BarcodeUpc)
                   && Equals(SerialNumber, other.SerialNumber)
                   && Equals(Size, other.Size)
                   && Equals(Value, other.Value)
                   && Equals(Quantity, other.Quantity)
                   && Equals(Note, other.Note)
                   && IsDamaged == other.IsDamaged
                   && Equals(Damage, other.Damage)
                   && Equals(RecoveredValue, other.RecoveredValue)
                   && Equals(RecoveredDate, other.RecoveredDate)
                   && Equals(PropertyReferenceNo, other.PropertyReferenceNo)
                   && Equals(PropertyType, other.PropertyType)
                   && Equals(PropertyCategory, other.PropertyCategory)
                   && Equals(PropertyDisposition, other.PropertyDisposition)
                   && Equals(PropertyColor, other.PropertyColor)
                   && Equals(OwnerShip, other.OwnerShip)
                   && Equals(UcrPropertyCode, other.UcrPropertyCode)
                   && Equals(DigitalMedia, other.DigitalMedia);
        }

        /// <summary>
        /// Built from the three identity values that Equals also compares, so any two equal items
        /// get the same hash; items that differ only in editable fields share a hash and are told
        /// apart by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(PropertyId, ReferenceId, ReportId);
        }
    }
}
