/*
 * Holds a location's address as editable parts, each notifying through BaseModel's SetProperty,
 * plus a display label. Direction and street type are picker selections; the rest are strings.
 * Equality covers every address part but not the label. DailyEventModel clones and compares its
 * address through these members.
 */
using System;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Address of a report's or daily event's location, with the label the screens show for it.
    /// </summary>
    public class LocationAddressModel : BaseModel
    {
        private string _streetNumber;
        /// <summary>
        /// Direction and type start as AutoCompleteObject.Default rather than null, and both take
        /// part in Equals but not in the hash.
        /// </summary>
        private AutoCompleteObject _streetDirection = AutoCompleteObject.Default;
        private string _streetName;
        private AutoCompleteObject _streetType = AutoCompleteObject.Default;
        private string _apartment;
        private string _city;
        private string _state;
        private string _zip;
        private string _country;
        private string _fullAddressLabel;

        public string StreetNumber { get => _streetNumber; set => SetProperty(ref _streetNumber, value); }

        public AutoCompleteObject StreetDirection { get => _streetDirection; set => SetProperty(ref _streetDirection, value); }

        public string StreetName { get => _streetName; set => SetProperty(ref _streetName, value); }

        public AutoCompleteObject StreetType { get => _streetType; set => SetProperty(ref _streetType, value); }

        public string Apartment { get => _apartment; set => SetProperty(ref _apartment, value); }

        public string City { get => _city; set => SetProperty(ref _city, value); }

        public string State { get => _state; set => SetProperty(ref _state, value); }

        public string Zip { get => _zip; set => SetProperty(ref _zip, value); }

        public string Country { get => _country; set => SetProperty(ref _country, value); }

        /// <summary>
        /// The whole address as the location picker shows it; not part of equality.
        /// </summary>
        public string FullAddressLabel { get => _fullAddressLabel; set => SetProperty(ref _fullAddressLabel, value); }

        public LocationAddressModel Clone()
        {
            // DailyEventModel.Clone calls this so that its copy holds an address instance of its
            // own.
            return ShallowCopy<LocationAddressModel>();
        }

        public override bool Equals(object obj)
        {
            // Each part goes through the static object.Equals, so two null cities match, while a
            // null city and an empty one do not.
            return obj is LocationAddressModel other
                   && Equals(StreetNumber, other.StreetNumber)
                   && Equals(StreetDirection, other.StreetDirection)
                   && Equals(StreetName, other.StreetName)
                   && Equals(StreetType, other.StreetType)
                   && Equals(Apartment, other.Apartment)
                   && Equals(City, other.City)
                   && Equals(State, other.State)
                   && Equals(Zip, other.Zip)
                   && Equals(Country, other.Country);
        }

        public override int GetHashCode()
        {
            // Leaving out direction and type keeps the hash consistent with Equals, since every
            // hashed part is also compared; "100 Main" addresses differing only in direction share
            // a hash but are unequal.
            return HashCode.Combine(StreetNumber, StreetName, City, State, Zip, Country);
        }
    }
}
