/*
 * Holds the property search criteria as six text fields and five picker selections, each raising
 * OnPropertyChanged through Set when its value changes. Clone builds a new filter whose selections
 * are cloned. Equals compares all eleven fields through the static object.Equals, and the typed
 * and untyped overloads give the same answer. GetHashCode mixes the same eleven fields, so filters
 * that are equal always hash alike.
 */
using System;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Criteria of the property search. Two filters are equal when all their fields match by value.
    /// </summary>
    public sealed class PropertyFilters : BaseModel, IEquatable<PropertyFilters>
    {
        /// <summary>
        /// Every field starts null, unlike LocationAddressModel's selections, so two new filters
        /// are equal.
        /// </summary>
        private string _propertyReferenceNo;
        private string _description;
        private string _serialNumber;
        private string _brand;
        private string _model;
        private string _barcodeUpc;
        private AutoCompleteObject _propertyType;
        private AutoCompleteObject _propertyCategory;
        private AutoCompleteObject _propertyDisposition;
        private AutoCompleteObject _propertyOwnership;
        private AutoCompleteObject _propertyColor;

        public string PropertyReferenceNo { get => _propertyReferenceNo; set => Set(ref _propertyReferenceNo, value); }

        public string Description { get => _description; set => Set(ref _description, value); }

        public string SerialNumber { get => _serialNumber; set => Set(ref _serialNumber, value); }

        public string Brand { get => _brand; set => Set(ref _brand, value); }

        public string Model { get => _model; set => Set(ref _model, value); }

        public string BarcodeUpc { get => _barcodeUpc; set => Set(ref _barcodeUpc, value); }

        public AutoCompleteObject PropertyType { get => _propertyType; set => Set(ref _propertyType, value); }

        public AutoCompleteObject PropertyCategory { get => _propertyCategory; set => Set(ref _propertyCategory, value); }

        public AutoCompleteObject PropertyDisposition { get => _propertyDisposition; set => Set(ref _propertyDisposition, value); }

        public AutoCompleteObject PropertyOwnership { get => _propertyOwnership; set => Set(ref _propertyOwnership, value); }

        public AutoCompleteObject PropertyColor { get => _propertyColor; set => Set(ref _propertyColor, value); }

        /// <summary>
        /// The selections are cloned, so editing them on the copy leaves the original untouched.
        /// </summary>
        public PropertyFilters Clone()
        {
            // Strings are assigned as they are, and a null selection stays null. Each assignment
            // runs through Set, so the new filter raises OnPropertyChanged for every value that is
            // not null.
            return new PropertyFilters
            {
                PropertyReferenceNo = PropertyReferenceNo,
                Description = Description,
                SerialNumber = SerialNumber,
                Brand = Brand,
                Model = Model,
                BarcodeUpc = BarcodeUpc,
                PropertyType = PropertyType?.Clone(),
                PropertyCategory = PropertyCategory?.Clone(),
                PropertyDisposition = PropertyDisposition?.Clone(),
                PropertyOwnership = PropertyOwnership?.Clone(),
                PropertyColor = PropertyColor?.Clone()
            };
        }

        public override bool Equals(object obj)
        {
            // The as cast turns null or any other type into null, which the typed overload answers
            // with false.
            return Equals(obj as PropertyFilters);
        }

        public bool Equals(PropertyFilters other)
        {
            if (other is null)
            {
                return false;
            }

            // The two-argument Equals here is the static object.Equals, because the instance
            // overloads take one argument. It counts two nulls as equal and otherwise calls the
            // field's own Equals.
            return Equals(PropertyReferenceNo, other.PropertyReferenceNo)
                && Equals(Description, other.Description)
                && Equals(SerialNumber, other.SerialNumber)
                && Equals(Brand, other.Brand)
                && Equals(Model, other.Model)
                && Equals(BarcodeUpc, other.BarcodeUpc)
                && Equals(PropertyType, other.PropertyType)
                && Equals(PropertyCategory, other.PropertyCategory)
                && Equals(PropertyDisposition, other.PropertyDisposition)
                && Equals(PropertyOwnership, other.PropertyOwnership)
                && Equals(PropertyColor, other.PropertyColor);
        }

        public override int GetHashCode()
        {
            // All eleven fields are added in the same order Equals compares them. For example, two
            // filters with only Brand "Acme" set are equal and hash the same. Because the fields
            // are settable, the hash follows the current values, so a filter used as a key must
            // not be edited while it is in use.
            var hash = new HashCode();
            hash.Add(PropertyReferenceNo);
            hash.Add(Description);
            hash.Add(SerialNumber);
            hash.Add(Brand);
            hash.Add(Model);
            hash.Add(BarcodeUpc);
            hash.Add(PropertyType);
            hash.Add(PropertyCategory);
            hash.Add(PropertyDisposition);
            hash.Add(PropertyOwnership);
            hash.Add(PropertyColor);
            return hash.ToHashCode();
        }

        private void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Setting Brand to "Acme" twice raises OnPropertyChanged once; setting it back to null
            // raises it again.
            if (!Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
