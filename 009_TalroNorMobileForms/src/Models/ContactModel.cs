/*
 * Holds one contact's identity, descriptive traits, addresses and phone numbers as a bindable
 * model that also maps to a SQLite row. Most setters skip unchanged values and raise
 * property-change notifications, and some also notify derived values such as FullName,
 * ContactTypeText or the photo source. The constructor and the collection setters attach handlers
 * so that items removed from Addresses or PhoneNumbers are gathered into separate deleted lists.
 * Clone builds a copy with cloned lookup values and collection items. Equals and GetHashCode
 * compare contacts field by field, including the address and phone collections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using SQLite;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Models
{
    using System.Diagnostics.CodeAnalysis;

    using Common.Mobile.Forms.Models;

    using TELRETIA.Dto;

    /// <summary>
    ///   Model for holding a system contact.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class ContactModel : BaseModel, IEquatable<ContactModel>
    {
        /// <summary>
        /// Gathers address items removed from Addresses by HandleAddressDeleted. It is emptied when
        /// that collection raises Replace or Reset, and it is exposed read-only through
        /// DeletedAddresses.
        /// </summary>
        private readonly List<ContactAddressModel> _deletedAddresses = new List<ContactAddressModel>();
        /// <summary>
        /// Gathers phone items removed from PhoneNumbers by HandlePhonesDeleted. It follows the
        /// same emptying rules as the address list and is exposed through DeletedPhones.
        /// </summary>
        private readonly List<ContactPhoneModel> _deletedPhones = new List<ContactPhoneModel>();
        private string _firstName;
        private string _middleName;
        private string _lastName;
        private System.DateTime _dateOfBirth;
        /// <summary>
        /// The lookup fields start at AutoCompleteObject.Default rather than null, so a new contact
        /// begins with the placeholder selection.
        /// </summary>
        private AutoCompleteObject _contactType = AutoCompleteObject.Default;
        private int? _contactTypeId;
        private string _email;
        private string _digitalMedia;
        private string _driversLicense;
        private string _driversLicenseState;
        private string _ssn;
        private AutoCompleteObject _gender = AutoCompleteObject.Default;
        private AutoCompleteObject _raceEthnicity = AutoCompleteObject.Default;
        private AutoCompleteObject _hairColor = AutoCompleteObject.Default;
        private AutoCompleteObject _eyeColor = AutoCompleteObject.Default;
        private AutoCompleteObject _approximateAge = AutoCompleteObject.Default;
        private bool _isMetric;
        private int? _height;
        private decimal? _weight;
        private AutoCompleteObject _build = AutoCompleteObject.Default;
        private string _clothing;
        private AutoCompleteObject _demeanor = AutoCompleteObject.Default;
        /// <summary>
        /// Both collections are created here so the constructor can attach the deletion handlers
        /// before any setter runs.
        /// </summary>
        private ObservableRangeCollection<ContactAddressModel> _addresses = new ObservableRangeCollection<ContactAddressModel>();
        private ObservableRangeCollection<ContactPhoneModel> _phoneNumbers = new ObservableRangeCollection<ContactPhoneModel>();
        private bool _isCreatedOffline;

        /// <summary>
        /// Attaches deletion tracking to the initial collections. Collections assigned later are
        /// detached and rewired by the Addresses and PhoneNumbers setters.
        /// </summary>
        public ContactModel()
        {
            Addresses.CollectionChanged += HandleAddressDeleted;
            PhoneNumbers.CollectionChanged += HandlePhonesDeleted;
        }

        public bool? IsMinor { get; set; }

        public Guid ReferenceId { get; set; }

        /// <summary>
        /// Marks the sqlite-net primary key, which the database assigns on insert, so a contact
        /// that has not been saved holds 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int SqliteId { get; set; }

        public int GroupId { get; set; }

        public bool DigitalMediaHasBeenChanged { get; set; }

        public string ODBCContactId { get; set; }

        public string ReportId { get; set; }

        public int EntityId { get; set; }

        public int MasterNameId { get; set; }

        public DateTime RecordDate { get; set; }

        public bool IsInactive { get; set; }

        public int Recorder { get; set; }

        /// <summary>
        /// [Ignore] leaves these lists out of the SQLite table, so they are neither stored with the
        /// row nor read back when the row is loaded.
        /// </summary>
        [Ignore]
        public List<MasterEntityUseCaution> MasterUseCautions { get; set; } = new List<MasterEntityUseCaution>();

        [Ignore]
        public List<EntityTrespass> Trespasses { get; set; } = new List<EntityTrespass>();

        [Ignore]
        public List<EntityUseCaution> EntityUseCautions { get; set; } = new List<EntityUseCaution>();

        /// <summary>
        /// Raises a notification only on a real change. Height and Weight are not converted here
        /// when the unit flag flips.
        /// </summary>
        public bool IsMetric
        {
            get => _isMetric;
            set
            {
                if (_isMetric == value)
                    return;

                _isMetric = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also notifies FullName, because FullName is computed from the first and last names and
        /// bound name displays must refresh.
        /// </summary>
        public string FirstName
        {
            get => _firstName;
            set
            {
                if (_firstName == value)
                    return;

                _firstName = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(FullName));
            }
        }

        /// <summary>
        /// Raises only its own notification, because FullName does not use the middle name.
        /// </summary>
        public string MiddleName
        {
            get => _middleName;
            set
            {
                if (_middleName == value)
                    return;

                _middleName = value;
                OnPropertyChanged();
            }
        }

        public string LastName
        {
            get => _lastName;
            set
            {
                if (_lastName == value)
                    return;

                _lastName = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(FullName));
            }
        }

        /// <summary>
        /// Puts the last name first when it is present. Null parts join as empty text, so last
        /// "Ruiz", first "Ana" and a null middle name give "Ruiz, Ana " with a trailing space.
        /// Without a last name it gives "Ana Lee".
        /// </summary>
        public string FullNameAndMiddle
        {
            get
            {
                var fullName = string.Empty;

                if (!string.IsNullOrWhiteSpace(LastName))
                    fullName = LastName + ", " + FirstName + " " + MiddleName;
                else
                    fullName = FirstName + " " + MiddleName;

                return fullName;
            }
        }

        /// <summary>
        /// Exactly one of the four checks applies. Both names present gives "Ruiz, Ana". Only one
        /// present gives that name alone. Both null, empty or whitespace gives "Unknown Name".
        /// </summary>
        public string FullName
        {
            get
            {
                var name = string.Empty;
                if (!string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName))
                    name = LastName + ", " + FirstName;
                if (!string.IsNullOrWhiteSpace(FirstName) && string.IsNullOrWhiteSpace(LastName))
                    name = FirstName;
                if (string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName))
                    name = LastName;
                if (string.IsNullOrWhiteSpace(FirstName) && string.IsNullOrWhiteSpace(LastName))
                    name = "Unknown Name";
                return name;
            }
        }

        /// <summary>
        /// Holds the default DateTime until it is set. Equals and GetHashCode use only its date
        /// part.
        /// </summary>
        public DateTime DateOfBirth
        {
            get => _dateOfBirth;
            set
            {
                if (_dateOfBirth == value)
                    return;

                _dateOfBirth = value;
                OnPropertyChanged();
            }
        }

        public string SSN
        {
            get => _ssn;
            set
            {
                if (_ssn == value)
                    return;

                _ssn = value;
                OnPropertyChanged();
            }
        }

        public string DriversLicense
        {
            get => _driversLicense;
            set
            {
                if (_driversLicense == value)
                    return;

                _driversLicense = value;
                OnPropertyChanged();
            }
        }

        public string DriversLicenseState
        {
            get => _driversLicenseState;
            set
            {
                if (_driversLicenseState == value)
                    return;

                _driversLicenseState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored apart from ContactType, and neither setter updates the other.
        /// </summary>
        public int? ContactTypeId
        {
            get => _contactTypeId;
            set
            {
                if (_contactTypeId == value)
                    return;

                _contactTypeId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Uses Equals rather than reference identity, so assigning an object equal to the current
        /// one raises nothing and leaves ContactTypeText as it is.
        /// </summary>
        public AutoCompleteObject ContactType
        {
            get => _contactType;
            set
            {
                if (Equals(_contactType, value))
                    return;

                _contactType = value;
                OnPropertyChanged();
                // Copies the selection's text, but turns the placeholder Default text into an
                // empty string so the field shows blank instead of the placeholder.
                ContactTypeText = value?.AutoCompleteObjectText == AutoCompleteObject.Default.AutoCompleteObjectText
                                      ? string.Empty
                                      : value?.AutoCompleteObjectText;
                OnPropertyChanged(nameof(ContactTypeText));
            }
        }

        /// <summary>
        /// Has no notification of its own. The ContactType setter raises one after assigning it,
        /// but setting this property directly raises nothing.
        /// </summary>
        public string ContactTypeText { get; set; }

        public string Email
        {
            get => _email;
            set
            {
                if (_email == value)
                    return;

                _email = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the photo as Base64 text. A change also notifies DigitalMediaSource and
        /// HasDigitalMedia, because both are derived from it.
        /// </summary>
        public string DigitalMedia
        {
            get => _digitalMedia;
            set
            {
                if (_digitalMedia == value)
                    return;

                _digitalMedia = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(DigitalMediaSource));
                OnPropertyChanged(nameof(HasDigitalMedia));
            }
        }

        /// <summary>
        /// Whitespace-only text counts as having no media.
        /// </summary>
        public bool HasDigitalMedia => !string.IsNullOrWhiteSpace(DigitalMedia);

        /// <summary>
        /// Decodes the Base64 text on every read. Each load of the image gets a fresh MemoryStream
        /// over the same byte array. Malformed text makes Convert.FromBase64String throw a
        /// FormatException. With no media it falls back to the bundled default image file.
        /// </summary>
        public ImageSource DigitalMediaSource
        {
            get
            {
                if (HasDigitalMedia)
                {
                    var byteimage = Convert.FromBase64String(DigitalMedia);
                    return ImageSource.FromStream(() => new MemoryStream(byteimage));
                }

                return ImageSource.FromFile("defaultUserImage.png");
            }
        }

        /// <summary>
        /// Checks by reference, so any new instance, even one with the same content, replaces the
        /// value and raises a notification. RaceEthnicity, HairColor, EyeColor, ApproximateAge,
        /// Build and Demeanor work the same way.
        /// </summary>
        public AutoCompleteObject Gender
        {
            get => _gender;
            set
            {
                if (ReferenceEquals(_gender, value))
                    return;

                _gender = value;
                OnPropertyChanged();
            }
        }

        public AutoCompleteObject RaceEthnicity
        {
            get => _raceEthnicity;
            set
            {
                if (ReferenceEquals(_raceEthnicity, value))
                    return;

                _raceEthnicity = value;
                OnPropertyChanged();
            }
        }

        public AutoCompleteObject HairColor
        {
            get => _hairColor;
            set
            {
                if (ReferenceEquals(_hairColor, value))
                    return;

                _hairColor = value;
                OnPropertyChanged();
            }
        }

        public AutoCompleteObject EyeColor
        {
            get => _eyeColor;
            set
            {
                if (ReferenceEquals(_eyeColor, value))
                    return;

                _eyeColor = value;
                OnPropertyChanged();
            }
        }

        public AutoCompleteObject ApproximateAge
        {
            get => _approximateAge;
            set
            {
                if (ReferenceEquals(_approximateAge, value))
                    return;

                _approximateAge = value;
                OnPropertyChanged();
            }
        }

        public int? Height
        {
            get => _height;
            set
            {
                if (_height == value)
                    return;

                _height = value;
                OnPropertyChanged();
            }
        }

        public decimal? Weight
        {
            get => _weight;
            set
            {
                if (_weight == value)
                    return;

                _weight = value;
                OnPropertyChanged();
            }
        }

        public AutoCompleteObject Build
        {
            get => _build;
            set
            {
                if (ReferenceEquals(_build, value))
                    return;

                _build = value;
                OnPropertyChanged();
            }
        }

        public string Clothing
        {
            get => _clothing;
            set
            {
                if (_clothing == value)
                    return;

                _clothing = value;
                OnPropertyChanged();
            }
        }

        public AutoCompleteObject Demeanor
        {
            get => _demeanor;
            set
            {
                if (ReferenceEquals(_demeanor, value))
                    return;

                _demeanor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// First detaches the handler from the old collection, so later removals from it are no
        /// longer recorded. Null is replaced by an empty collection, so the getter never returns
        /// null. The deleted list is kept unchanged across the swap.
        /// </summary>
        public ObservableRangeCollection<ContactAddressModel> Addresses
        {
            get => _addresses;
            set
            {
                _addresses.CollectionChanged -= HandleAddressDeleted;
                _addresses = value ?? new ObservableRangeCollection<ContactAddressModel>();
                _addresses.CollectionChanged += HandleAddressDeleted;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Follows the same detach, null-to-empty and reattach order as Addresses, keeping
        /// DeletedPhones across the swap.
        /// </summary>
        public ObservableRangeCollection<ContactPhoneModel> PhoneNumbers
        {
            get => _phoneNumbers;
            set
            {
                _phoneNumbers.CollectionChanged -= HandlePhonesDeleted;
                _phoneNumbers = value ?? new ObservableRangeCollection<ContactPhoneModel>();
                _phoneNumbers.CollectionChanged += HandlePhonesDeleted;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only views of the deletion lists. Entries stay until the matching collection raises
        /// Replace or Reset.
        /// </summary>
        public IReadOnlyList<ContactAddressModel> DeletedAddresses => _deletedAddresses;
        public IReadOnlyList<ContactPhoneModel> DeletedPhones => _deletedPhones;

        /// <summary>
        /// Raises a notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsCreatedOffline
        {
            get => _isCreatedOffline;
            set
            {
                _isCreatedOffline = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A Remove appends the removed phones, and a Replace or Reset empties the whole list.
        /// Clearing the collection raises Reset, so removing two phones one at a time leaves two
        /// entries, but a later Clear leaves zero.
        /// </summary>
        private void HandlePhonesDeleted(
                                         object                                     sender,
                                         System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) _deletedPhones.AddRange(e.OldItems.OfType<ContactPhoneModel>());
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace
                || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) _deletedPhones.Clear();
        }

        /// <summary>
        /// A Remove appends the removed addresses, and a Replace or Reset empties the whole list,
        /// so clearing Addresses leaves DeletedAddresses empty.
        /// </summary>
        private void HandleAddressDeleted(
                                          object                                     sender,
                                          System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) _deletedAddresses.AddRange(e.OldItems.OfType<ContactAddressModel>());
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace
                || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) _deletedAddresses.Clear();
        }

        /// <summary>
        /// Copies the scalar fields and clones each lookup object, address and phone, so edits to
        /// those objects in the copy do not reach the original. The initializer runs the property
        /// setters, so ContactTypeText is recomputed from the cloned ContactType. The clone's
        /// deleted lists start empty.
        /// </summary>
        public ContactModel Clone()
        {
            var clone = new ContactModel
            {
                SqliteId = SqliteId,
                IsMinor = IsMinor,
                ReferenceId = ReferenceId,
                GroupId = GroupId,
                DigitalMediaHasBeenChanged = DigitalMediaHasBeenChanged,
                ODBCContactId = ODBCContactId,
                ReportId = ReportId,
                EntityId = EntityId,
                MasterNameId = MasterNameId,
                RecordDate = RecordDate,
                IsInactive = IsInactive,
                Recorder = Recorder,
                FirstName = FirstName,
                MiddleName = MiddleName,
                LastName = LastName,
                DateOfBirth = DateOfBirth,
                ContactType = ContactType?.Clone(),
                Email = Email,
                DigitalMedia = DigitalMedia,
                DriversLicense = DriversLicense,
                DriversLicenseState = DriversLicenseState,
                SSN = SSN,
                Gender = Gender?.Clone(),
                RaceEthnicity = RaceEthnicity?.Clone(),
                HairColor = HairColor?.Clone(),
                EyeColor = EyeColor?.Clone(),
                ApproximateAge = ApproximateAge?.Clone(),
                Height = Height,
                Weight = Weight,
                Build = Build?.Clone(),
                Clothing = Clothing,
                Demeanor = Demeanor?.Clone(),
            };

            if (Addresses != null)
            {
                // Clearing the new collection raises Reset, which empties the clone's deleted
                // list. The Add events that follow are not recorded.
                clone.Addresses.Clear();
                if (Addresses.Count > 0)
                    foreach (var address in Addresses)
                        clone.Addresses.Add(address.Clone());
            }

            if (PhoneNumbers != null)
            {
                clone.PhoneNumbers.Clear();
                if (PhoneNumbers.Count > 0)
                    foreach (var phoneNumber in PhoneNumbers)
                        clone.PhoneNumbers.Add(phoneNumber.Clone());
            }

            // These three lists are assigned by reference, so the original and the clone share
            // them. When the source list is empty or null, the clone keeps its own new empty list.
            if (EntityUseCautions?.Count > 0) clone.EntityUseCautions = EntityUseCautions;
            if (MasterUseCautions?.Count > 0) clone.MasterUseCautions = MasterUseCautions;
            if (Trespasses?.Count > 0) clone.Trespasses = Trespasses;

            return clone;
        }

        /// <summary>
        /// An argument that is not a ContactModel becomes null through the as cast and compares
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ContactModel);
        }

        /// <summary>
        /// Compares field by field and stops at the first difference. DateOfBirth is compared by
        /// date only, so two values on the same day at different times match. The address and phone
        /// collections are compared through CollectionEquals.
        /// </summary>
        public bool Equals(ContactModel other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return Equals(SqliteId,           other.SqliteId)
                   && Equals(IsMinor,         other.IsMinor)
                   && Equals(ReferenceId,     other.ReferenceId)
                   && Equals(GroupId,         other.GroupId)
                   && Equals(DigitalMediaHasBeenChanged, other.DigitalMediaHasBeenChanged)
                   && Equals(ODBCContactId,   other.ODBCContactId)
                   && Equals(ReportId,        other.ReportId)
                   && Equals(EntityId,        other.EntityId)
                   && Equals(MasterNameId,    other.MasterNameId)
                   && Equals(RecordDate,      other.RecordDate)
                   && Equals(IsInactive,      other.IsInactive)
                   && Equals(FirstName,       other.FirstName)
                   && Equals(MiddleName,      other.MiddleName)
                   && Equals(LastName,        other.LastName)
                   && Equals(DateOfBirth.Date,       other.DateOfBirth.Date)
                   && Equals(ContactType,     other.ContactType)
                   && Equals(Email,           other.Email)
                   && Equals(DigitalMedia,    other.DigitalMedia)
                   && Equals(DriversLicense,  other.DriversLicense)
                   && Equals(DriversLicenseState, other.DriversLicenseState)
                   && Equals(SSN,               other.SSN)
                   && Equals(Gender,            other.Gender)
                   && Equals(RaceEthnicity,     other.RaceEthnicity)
                   && Equals(HairColor,         other.HairColor)
                   && Equals(EyeColor,          other.EyeColor)
                   && Equals(ApproximateAge,    other.ApproximateAge)
                   && Equals(Height,            other.Height)
                   && Equals(Weight,            other.Weight)
                   && Equals(Build,             other.Build)
                   && Equals(Clothing,          other.Clothing)
                   && Equals(Demeanor,          other.Demeanor)
                   && CollectionEquals(Addresses,    other.Addresses)
                   && CollectionEquals(PhoneNumbers, other.PhoneNumbers);
        }

        /// <summary>
        /// Hashes the same fields as Equals, with DateOfBirth reduced to its date, so equal
        /// contacts hash alike. The hash follows mutable properties, so a contact changed while it
        /// is a dictionary key or set member can no longer be found. Addresses and phones are added
        /// item by item, so their order affects the hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();

            hash.Add(SqliteId);
            hash.Add(IsMinor);
            hash.Add(ReferenceId);
            hash.Add(GroupId);
            hash.Add(DigitalMediaHasBeenChanged);
            hash.Add(ODBCContactId);
            hash.Add(ReportId);
            hash.Add(EntityId);
            hash.Add(MasterNameId);
            hash.Add(RecordDate);
            hash.Add(IsInactive);
            hash.Add(FirstName);
            hash.Add(MiddleName);
            hash.Add(LastName);
            hash.Add(DateOfBirth.Date);
            hash.Add(ContactType);
            hash.Add(Email);
            hash.Add(DigitalMedia);
            hash.Add(DriversLicense);
            hash.Add(DriversLicenseState);
            hash.Add(SSN);
            hash.Add(Gender);
            hash.Add(RaceEthnicity);
            hash.Add(HairColor);
            hash.Add(EyeColor);
            hash.Add(ApproximateAge);
            hash.Add(Height);
            hash.Add(Weight);
            hash.Add(Build);
            hash.Add(Clothing);
            hash.Add(Demeanor);
            Addresses?.ForEach(p => hash.Add(p));
            PhoneNumbers?.ForEach(p => hash.Add(p));

            return hash.ToHashCode();
        }
    }
}
