using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Models;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Model containing address information for a person.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ContactAddressModel : BaseModel
    {
        private AutoCompleteObject _addressType;
        private AutoCompleteObject _streetDirection;
        private AutoCompleteObject _streetType;
        private string _streetNumber;
        private string _streetName;
        private string _apartment;
        private string _city;
        private string _state;
        private string _zip;
        private string _country;

        /// <summary>
        /// Gets or sets the telretia id, used to identify the address record in DBO_CADDRSS.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the sqlite id, used to identify the address record in <see cref="PersonAddress"/>.
        /// </summary>
        public int? SqliteId { get; set; }
        /// <summary>
        /// Gets or sets the parent sqlite id, used to identify the parent party record in <see cref="Person"/>.
        /// </summary>
        public int ParentSqliteId { get; set; }
        /// <summary>
        /// Gets or sets the entity id. The entity id is an identifier used to group all addresses of the same type
        /// connected to the same person.
        /// </summary>
        public int? EntityId { get; set; }
        /// <summary>
        /// Gets or sets the record date string.
        /// </summary>
        public string RecordDateString { get; set; }
        /// <summary>
        /// Gets or sets the record date.
        /// </summary>
        public DateTime RecordDate { get; set; }
        /// <summary>
        /// Gets or sets the identifier of the recorder of the address.
        /// </summary>
        public int? Recorder { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the address should be included on minute report.
        /// </summary>
        public bool? PrintOnReport { get; set; }
        public Guid ReferenceId { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the address is marked as inactive.
        /// </summary>
        public bool IsInactive { get; set; }

        /// <summary>
        /// Gets a string containing the entire address.
        /// </summary>
        public string FullAddress
        {
            // Appends each part followed by a space, skipping picklist values whose id is not
            // positive and text parts that are null or whitespace. Example: number "100", name
            // "Main", city "Austin" gives "100 Main Austin ". A trailing space remains whenever
            // Country is blank. With nothing filled in, the result is "".
            get
            {
                var address = string.Empty;
                // The null-conditional comparison is false when AddressType is null, so a missing
                // picklist value is skipped rather than throwing. An id of 0 is also treated as
                // "not chosen".
                address += AddressType?.AutoCompleteObjectId > 0 ? (AddressType.AutoCompleteObjectText + " ") : string.Empty;
                address += !string.IsNullOrWhiteSpace(StreetNumber) ? StreetNumber + " " : string.Empty;
                address += StreetDirection?.AutoCompleteObjectId > 0 ? (StreetDirection.AutoCompleteObjectText + " ") : string.Empty;
                address += !string.IsNullOrWhiteSpace(StreetName) ? StreetName + " " : string.Empty;
                address += StreetType?.AutoCompleteObjectId > 0 ? (StreetType.AutoCompleteObjectText + " ") : string.Empty;
                address += !string.IsNullOrWhiteSpace(Apartment) ? Apartment + " " : string.Empty;
                address += !string.IsNullOrWhiteSpace(City) ? City + " " : string.Empty;
                address += !string.IsNullOrWhiteSpace(State) ? State + " " : string.Empty;
                address += !string.IsNullOrWhiteSpace(Zip) ? Zip + " " : string.Empty;
                // Country is added last and gets no trailing separator.
                address += !string.IsNullOrWhiteSpace(Country) ? Country : string.Empty;

                return address;
            }
        }

        /// <summary>
        /// Gets or sets the address type.
        /// </summary>
        public AutoCompleteObject AddressType
        {
            get { return _addressType; }
            set
            {
                // As in the other setters, the change notification is raised only when the stored
                // value actually differs. For AutoCompleteObject this uses that type's !=
                // operator.
                if (_addressType != value)
                {
                    _addressType = value;
                    OnPropertyChanged(nameof(AddressType));
                }
            }
        }
        /// <summary>
        /// Gets or sets the street direction.
        /// </summary>
        /// <example>N, NW, E, SE</example>
        public AutoCompleteObject StreetDirection
        {
            get { return _streetDirection; }
            set
            {
                if (_streetDirection != value)
                {
                    _streetDirection = value;
                    OnPropertyChanged(nameof(StreetDirection));
                }
            }
        }
        /// <summary>
        /// Gets or sets the street type.
        /// </summary>
        /// <example>AVE, BLVD, RD, ST</example>
        public AutoCompleteObject StreetType
        {
            get { return _streetType; }
            set
            {
                if (_streetType != value)
                {
                    _streetType = value;
                    OnPropertyChanged(nameof(StreetType));
                }
            }
        }
        /// <summary>
        /// Gets or sets the street number.
        /// </summary>
        /// <example>100, 775, 2405</example>
        public string StreetNumber
        {
            get { return _streetNumber; }
            set
            {
                if (_streetNumber != value)
                {
                    _streetNumber = value;
                    OnPropertyChanged(nameof(StreetNumber));
                }
            }
        }
        /// <summary>
        /// Gets or sets the street name.
        /// </summary>
        /// <example>Anderson, Memorial, Grapevine Mills</example>
        public string StreetName
        {
            get { return _streetName; }
            set
            {
                if (_streetName != value)
                {
                    _streetName = value;
                    OnPropertyChanged(nameof(StreetName));
                }
            }
        }
        /// <summary>
        /// Gets or sets the apartment number or letter.
        /// </summary>
        /// <example>33, 505, A, B</example>
        public string Apartment
        {
            get { return _apartment; }
            set
            {
                if (_apartment != value)
                {
                    _apartment = value;
                    OnPropertyChanged(nameof(Apartment));
                }
            }
        }
        /// <summary>
        /// Gets or sets the city name.
        /// </summary>
        /// <example>Fort Worth, Portland, Seattle</example>
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged(nameof(City));
                }
            }
        }
        /// <summary>
        /// Gets or sets the state name.
        /// </summary>
        /// <example>TX, OR, WA</example>
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged(nameof(State));
                }
            }
        }
        /// <summary>
        /// Gets or sets the ZIP or postal code.
        /// </summary>
        /// <example>55555</example>
        public string Zip
        {
            get { return _zip; }
            set
            {
                if (_zip != value)
                {
                    _zip = value;
                    OnPropertyChanged(nameof(Zip));
                }
            }
        }
        /// <summary>
        /// Gets or sets the country name.
        /// </summary>
        /// <example>United States, USA, Mexico</example>
        public string Country
        {
            get { return _country; }
            set
            {
                if (_country != value)
                {
                    _country = value;
                    OnPropertyChanged(nameof(Country));
                }
            }
        }


        /// <summary>
        /// Gets an address as text.
        /// </summary>
        /// <param name="isMultiline">A value indicating whether address text should be processed as multiline.</param>
        /// <returns>A string containing the address.</returns>
        public string AddressText(bool isMultiline)
        {
            // In single-line mode only StreetName is used. Every other part, including the street
            // number, is left out.
            string addressText = "";

            if (!isMultiline)
            {
                addressText = StreetName;
            }
            else
            {
                // In multiline mode every part is joined with a single space, whether it is empty
                // or not. Blank parts therefore leave runs of spaces, for example "100  Main".
                // As in FullAddress, a null StreetDirection or StreetType is treated as not chosen.
                addressText += StreetNumber + " " +
                    (StreetDirection?.AutoCompleteObjectId > 0 ? StreetDirection.AutoCompleteObjectText : string.Empty) + " " +
                    StreetName + " " +
                    (StreetType?.AutoCompleteObjectId > 0 ? StreetType.AutoCompleteObjectText : string.Empty) + " " +
                    Apartment + " " +
                    City + " " +
                    State + " " +
                    Zip + " " +
                    Country;
            }

            // Guards the single-line case, where a null StreetName would otherwise be returned as
            // null.
            return addressText ?? "";
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Any other type, or null, is never equal.
            if (!(obj is ContactAddressModel address)) return false;

            // ContactAddressModel declares no == operator, so this is a reference comparison that
            // short-circuits comparing an instance with itself.
            if (address == this)
                return true;

            // Only the ten address parts are compared. Two records with different Id, SqliteId,
            // EntityId or dates count as equal when the address text matches. The static
            // Object.Equals treats two nulls as equal and a single null as unequal.
            return Object.Equals(address.AddressType, AddressType) &&
                   Object.Equals(address.StreetNumber, StreetNumber) &&
                   Object.Equals(address.StreetDirection, StreetDirection) &&
                   Object.Equals(address.StreetName, StreetName) &&
                   Object.Equals(address.StreetType, StreetType) &&
                   Object.Equals(address.Apartment, Apartment) &&
                   Object.Equals(address.City, City) &&
                   Object.Equals(address.State, State) &&
                   Object.Equals(address.Zip, Zip) &&
                   Object.Equals(address.Country, Country);
        }
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        /// <returns>A cloned <see cref="ContactAddressModel"/> object.</returns>
        public ContactAddressModel Clone()
        {
            // Copies every settable property one by one. Any property added to this class must
            // also be added here, or the copy silently keeps its default. The picklist properties
            // are assigned as they are, so the copy refers to the same AutoCompleteObject values.
            return new ContactAddressModel()
            {
                Id = Id,
                SqliteId = SqliteId,
                ParentSqliteId = ParentSqliteId,
                EntityId = EntityId,
                AddressType = AddressType,
                StreetDirection = StreetDirection,
                StreetType = StreetType,
                StreetName = StreetName,
                StreetNumber = StreetNumber,
                Apartment = Apartment,
                City = City,
                State = State,
                Zip = Zip,
                Country = Country,
                RecordDateString = RecordDateString,
                Recorder = Recorder,
                PrintOnReport = PrintOnReport,
                RecordDate = RecordDate,
                ReferenceId = ReferenceId,
                IsInactive = IsInactive
            };
        }
        /// <summary>
        /// Serves as a hash function for the current object.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // The hash uses the same ten address parts that Equals compares.
            return HashCode.Combine(
                HashCode.Combine(AddressType, StreetNumber, StreetDirection, StreetName, StreetType),
                HashCode.Combine(Apartment, City, State, Zip, Country));
        }
    }
}
