/*
 * Prepares a citation for printing by adding display-ready strings to CitationModel for the
 * organization, officer, location, violations, amounts, violator and vehicle. Each property with a
 * backing field raises a change notification only when its value really changes. Callers fill
 * these strings first. GetPrintString then flattens them, with inherited values such as GroupName,
 * ReportNumber, the citation dates, IsWarning and Notes, into a fixed-order list of 28 lines, with
 * empty text in place of null. Dates and times are formatted with dateFormat and timeFormat, which
 * the constructor sets and callers may change, and GetPrintStringZebra returns the same list as an
 * array.
 */
using TELRETIA.Dto;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TalroNor.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public class CitationPrintModel : CitationModel
    {
        #region PrivateVariables
        /// <summary>
        /// Backing fields start out null. The print methods read the public properties and replace
        /// null with empty text, so an unset field prints as a blank line rather than failing.
        /// </summary>
        private string _violationsName;
        private bool? _isCourtAppearance;
        private string _specificLocationName;
        private string _contactAddressType;
        private string _contactStreetNumber;
        private string _contactStreetDirection;
        private string _contactStreetName;
        private string _contactStreetType;
        private string _contactApartment;
        private string _contactCity;
        private string _contactState;
        private string _contactZip;
        private string _contactCountry;
        private string _customHeaderText;
        private string _customFooterText;
        private string _organizationName;
        private string _citationTypeName;
        private string _officerFullName;
        private string _locationName;
        private string _locationAddressName;
        private string _citationPrintFormulasText;
        private string _violationsAmountText;
        private string _vehicleToPrintPlateType;
        private string _vehicleToPrintLicensePlate;
        private string _vehicleToPrintLicenseState;
        private string _vehicleToPrintVin;
        private string _vehicleToPrintMake;
        private string _vehicleToPrintStyle;
        private string _vehicleToPrintModel;
        private string _vehicleToPrintColor;
        private string _vehicleToPrintPermitNumbers;
        private string _violatorToPrintName;
        private string _violatorToPrintFirstName;
        private string _violatorToPrintMiddleName;
        private string _violatorToPrintLastName;
        private string _violatorToPrintDateOfBirth;
        private string _violatorToPrintDriversLicense;
        private string _violatorToPrintAddress;

        #endregion
        #region Public
        /// <summary>
        /// Formats on every read, using dateFormat and the current culture. A missing due date
        /// gives "" instead of throwing. A null or empty dateFormat falls back to the general "G"
        /// pattern, and an invalid pattern throws FormatException here and in GetPrintString.
        /// </summary>
        public string PaymentDueDateFormatted => PaymentDueDate.HasValue ? PaymentDueDate.Value.ToString(dateFormat) : "";
        /// <summary>
        /// The date and time texts both come from CitationOccurredDate and differ only in the
        /// pattern they use, dateFormat or timeFormat.
        /// </summary>
        public string RecordDateDateFormatted => CitationOccurredDate.HasValue ? CitationOccurredDate.Value.ToString(dateFormat) : "";
        /// <summary>
        /// With the default "h:mm tt", a time of 14:05 becomes "2:05 PM" under a culture with AM/PM
        /// designators. The hour has no leading zero and the designator depends on the culture.
        /// </summary>
        public string RecordDateTimeFormatted => CitationOccurredDate.HasValue ? CitationOccurredDate.Value.ToString(timeFormat) : "";
        /// <summary>
        /// Because of the comparison with true, both false and an unset value print as "NO".
        /// GetPrintString repeats the same test inline instead of reading this property.
        /// </summary>
        public string IsWarningText => IsWarning == true ? "YES" : "NO";
        #endregion
        #region PublicVariabled

        /// <summary>
        /// Each backed property in this class follows this pattern: compare with the stored value,
        /// store it, then notify. Assigning an equal value raises nothing. Notifications use
        /// literal names, so renaming a property means changing its string too, or bound views stop
        /// updating.
        /// </summary>
        public bool? IsCourtAppearance
        {
            get => _isCourtAppearance;
            set
            {
                // For the nullable flag, null and false count as different values, so changing
                // from unset to false still raises a notification.
                if (_isCourtAppearance != value)
                {
                    _isCourtAppearance = value;
                    OnPropertyChanged("IsCourtAppearance");
                }
            }
        }

        public string ContactAddressType
        {
            get => _contactAddressType;
            set
            {
                if (_contactAddressType != value)
                {
                    _contactAddressType = value;
                    OnPropertyChanged("ContactAddressType");
                }
            }
        }

        public string ContactStreetNumber
        {
            get => _contactStreetNumber;
            set
            {
                if (_contactStreetNumber != value)
                {
                    _contactStreetNumber = value;
                    OnPropertyChanged("ContactStreetNumber");
                }
            }
        }

        public string ContactStreetDirection
        {
            get => _contactStreetDirection;
            set
            {
                if (_contactStreetDirection != value)
                {
                    _contactStreetDirection = value;
                    OnPropertyChanged("ContactStreetDirection");
                }
            }
        }

        public string ContactStreetName
        {
            get => _contactStreetName;
            set
            {
                if (_contactStreetName != value)
                {
                    _contactStreetName = value;
                    OnPropertyChanged("ContactStreetName");
                }
            }
        }

        public string ContactStreetType
        {
            get => _contactStreetType;
            set
            {
                if (_contactStreetType != value)
                {
                    _contactStreetType = value;
                    OnPropertyChanged("ContactStreetType");
                }
            }
        }

        public string ContactApartment
        {
            get => _contactApartment;
            set
            {
                if (_contactApartment != value)
                {
                    _contactApartment = value;
                    OnPropertyChanged("ContactApartment");
                }
            }
        }

        public string ContactCity
        {
            get => _contactCity;
            set
            {
                if (_contactCity != value)
                {
                    _contactCity = value;
                    OnPropertyChanged("ContactCity");
                }
            }
        }

        public string ContactState
        {
            get => _contactState;
            set
            {
                if(_contactState != value)
                {
                    _contactState = value;
                    OnPropertyChanged("ContactState");
                }
            }
        }

        public string ContactZip
        {
            get => _contactZip;
            set
            {
                if (_contactZip != value)
                {
                    _contactZip = value;
                    OnPropertyChanged("ContactZip");
                }
            }
        }

        public string ContactCountry
        {
            get => _contactCountry;
            set
            {
                if (_contactCountry != value)
                {
                    _contactCountry = value;
                    OnPropertyChanged("ContactCountry");
                }
            }
        }

        public string CustomHeaderText
        {
            get => _customHeaderText;
            set
            {
                if (_customHeaderText!=value)
                {
                    _customHeaderText = value;
                    OnPropertyChanged("CustomHeaderText");
                }
            }
        }

        public string CustomFooterText
        {
            get => _customFooterText;
            set
            {
                if (_customFooterText != value)
                {
                    _customFooterText = value;
                    OnPropertyChanged("CustomFooterText");
                }
            }
        }

        public string OrganizationName
        {
            get => _organizationName;
            set
            {
                if(_organizationName != value)
                {
                    _organizationName = value;
                    OnPropertyChanged("OrganizationName");
                }
            }
        }

        public string CitationTypeName
        {
            get => _citationTypeName;
            set
            {
                if(_citationTypeName != value)
                {
                    _citationTypeName = value;
                    OnPropertyChanged("CitationTypeName");
                }
            }
        }

        public string OfficerFullName
        {
            get => _officerFullName;
            set
            {
                if(_officerFullName != value)
                {
                    _officerFullName = value;
                    OnPropertyChanged("OfficerFullName");
                }
            }
        }

        public string LocationName
        {
            get => _locationName;
            set
            {
                if (_locationName != value)
                {
                    _locationName = value;
                    OnPropertyChanged("LocationName");
                }
            }
        }

        public string LocationAddressName
        {
            get => _locationAddressName;
            set
            {
                if (_locationAddressName != value)
                {
                    _locationAddressName = value;
                    OnPropertyChanged("LocationAddressName");
                }
            }
        }

        public string SpecificLocationName
        {
            get => _specificLocationName;
            set
            {
                if(_specificLocationName != value)
                {
                    _specificLocationName = value;
                    OnPropertyChanged("SpecificLocationName");
                }
            }
        }

        /// <summary>
        /// The text may hold several violations joined by the two characters backslash and
        /// ampersand, which ViolationsNamePrintPreview splits apart.
        /// </summary>
        public string ViolationsName
        {
            get => _violationsName;
            set
            {
                if (_violationsName != value)
                {
                    _violationsName = value;
                    OnPropertyChanged("ViolationsName");
                    // ViolationsNamePrintPreview is computed and has no setter of its own. It is
                    // notified here so bound views refresh whenever its source changes.
                    OnPropertyChanged("ViolationsNamePrintPreview");
                }
            }
        }

        /// <summary>
        /// Derives display text on every read. Everything from the last separator onward is
        /// removed, and each earlier separator becomes a line break.
        /// </summary>
        public string ViolationsNamePrintPreview
        {
            get 
            {
                // A null name becomes empty text so that LastIndexOf and Replace below do not
                // throw. An empty name yields "".
                var newValue = ViolationsName ?? string.Empty;
                // The C# literal is two characters, backslash and ampersand, not an escape
                // sequence.
                var lastSeparatorIndex = newValue.LastIndexOf("\\&");
                // Trace: in "A\&B\&" the last separator is at index 4, so Remove(4) leaves "A\&B".
                // With a single separator, "A\&B" keeps only "A". Text with no separator passes
                // through unchanged.
                if (lastSeparatorIndex >= 0)
                    newValue = newValue.Remove(lastSeparatorIndex);
                // Only separators before the last one remain at this point, so "A\&B" from the
                // trace above becomes "A", a line break, then "B".
                newValue = newValue.Replace("\\&", "\n");
                return newValue;
            }
        }

        public string ViolationsAmountText
        {
            get => _violationsAmountText;
            set
            {
                if (_violationsAmountText != value)
                {
                    _violationsAmountText = value;
                    OnPropertyChanged("ViolationsAmountText");
                }
            }
        }

        /// <summary>
        /// Backed by _vehicleToPrintPlateType. The property and field names differ, and the
        /// notification uses the property name.
        /// </summary>
        public string VehicleToPrintPlateTypeName
        {
            get => _vehicleToPrintPlateType;
            set
            {
                if (_vehicleToPrintPlateType != value)
                {
                    _vehicleToPrintPlateType = value;
                    OnPropertyChanged("VehicleToPrintPlateTypeName");
                }
            }
        }

        public string VehicleToPrintLicensePlate
        {
            get => _vehicleToPrintLicensePlate;
            set
            {
                if (_vehicleToPrintLicensePlate != value)
                {
                    _vehicleToPrintLicensePlate = value;
                    OnPropertyChanged("VehicleToPrintLicensePlate");
                }
            }

        }

        public string VehicleToPrintLicenseState
        {
            get => _vehicleToPrintLicenseState;
            set
            {
                if (_vehicleToPrintLicenseState != value)
                {
                    _vehicleToPrintLicenseState = value;
                    OnPropertyChanged("VehicleToPrintLicenseState");
                }
            }
        }

        public string VehicleToPrintVin
        {
            get => _vehicleToPrintVin;
            set
            {
                if (_vehicleToPrintVin != value)
                {
                    _vehicleToPrintVin = value;
                    OnPropertyChanged("VehicleToPrintVin");
                }
            }
        }

        public string VehicleToPrintMake
        {
            get => _vehicleToPrintMake;
            set
            {
                if (_vehicleToPrintMake != value)
                {
                    _vehicleToPrintMake = value;
                    OnPropertyChanged("VehicleToPrintMake");
                }
            }
        }

        public string VehicleToPrintStyle
        {
            get => _vehicleToPrintStyle;
            set
            {
                if (_vehicleToPrintStyle != value)
                {
                    _vehicleToPrintStyle = value;
                    OnPropertyChanged("VehicleToPrintStyle");
                }
            }
        }

        public string VehicleToPrintModel
        {
            get => _vehicleToPrintModel;
            set
            {
                if (_vehicleToPrintModel != value)
                {
                    _vehicleToPrintModel = value;
                    OnPropertyChanged("VehicleToPrintModel");
                }
            }
        }

        public string VehicleToPrintColor
        {
            get => _vehicleToPrintColor;
            set
            {
                if (_vehicleToPrintColor != value)
                {
                    _vehicleToPrintColor = value;
                    OnPropertyChanged("VehicleToPrintColor");
                }
            }
        }

        public string VehicleToPrintPermitNumbers
        {
            get => _vehicleToPrintPermitNumbers;
            set
            {
                if (_vehicleToPrintPermitNumbers != value)
                {
                    _vehicleToPrintPermitNumbers = value;
                    OnPropertyChanged("VehicleToPrintPermitNumbers");
                }
            }
        }

        public string ViolatorToPrintName
        {
            get => _violatorToPrintName;
            set
            {
                if (_violatorToPrintName != value)
                {
                    _violatorToPrintName = value;
                    OnPropertyChanged("ViolatorToPrintName");
                }
            }
        }

        public string ViolatorToPrintFirstName
        {
            get => _violatorToPrintFirstName;
            set
            {
                if (_violatorToPrintFirstName != value)
                {
                    _violatorToPrintFirstName = value;
                    OnPropertyChanged("ViolatorToPrintFirstName");
                }
            }
        }

        public string ViolatorToPrintMiddleName
        {
            get => _violatorToPrintMiddleName;
            set
            {
                if (_violatorToPrintMiddleName != value)
                {
                    _violatorToPrintMiddleName = value;
                    OnPropertyChanged("ViolatorToPrintMiddleName");
                }
            }
        }

        public string ViolatorToPrintLastName

        {
            get => _violatorToPrintLastName;
            set
            {
                if (_violatorToPrintLastName != value)
                {
                    _violatorToPrintLastName = value;
                    OnPropertyChanged("ViolatorToPrintLastName");
                }
            }
        }

        public string ViolatorToPrintDateOfBirth
        {
            get => _violatorToPrintDateOfBirth;
            set
            {
                if (_violatorToPrintDateOfBirth != value)
                {
                    _violatorToPrintDateOfBirth = value;
                    OnPropertyChanged("ViolatorToPrintDateOfBirth");
                }
            }
        }

        public string ViolatorToPrintDriversLicense
        {
            get => _violatorToPrintDriversLicense;
            set
            {
                if (_violatorToPrintDriversLicense != value)
                {
                    _violatorToPrintDriversLicense = value;
                    OnPropertyChanged("ViolatorToPrintDriversLicense");
                }
            }
        }

        public string ViolatorToPrintAddress
        {
            get => _violatorToPrintAddress;
            set
            {
                if (_violatorToPrintAddress != value)
                {
                    _violatorToPrintAddress = value;
                    OnPropertyChanged("ViolatorToPrintAddress");
                }
            }
        }

        /// <summary>
        /// Starts as an empty list, so callers can add formulas without a null check. It is a plain
        /// auto-property and raises no change notification when the list is replaced or edited.
        /// </summary>
        public List<CitationPaymentFormula> CitationPaymentFormulas { get; set; } = new List<CitationPaymentFormula>();

        /// <summary>
        /// GetPrintString prints this prepared text, not the CitationPaymentFormulas list, so it
        /// has to be set separately to appear on the printout.
        /// </summary>
        public string CitationPrintFormulasText
        {
            get => _citationPrintFormulasText;
            set
            {
                if(_citationPrintFormulasText != value)
                {
                    _citationPrintFormulasText = value;
                    OnPropertyChanged("CitationPrintFormulasText");
                }
            }
        }

        /// <summary>
        /// Both formats are read each time a formatted value is produced. Changing them raises no
        /// notification, so bound formatted text shows the new pattern only when it is read again.
        /// </summary>
        public string dateFormat { get; set; }
        public string timeFormat { get; set; }

        #endregion

        /// <summary>
        /// OrganizationName is assigned through its setter. Even the default "" differs from the
        /// initial null field, so one notification fires during construction.
        /// </summary>
        public CitationPrintModel(string organizationName = "")
        {
            OrganizationName = organizationName;
            // "d" is the standard short-date pattern, so the printed date layout follows the
            // current culture and not a fixed order.
            dateFormat = "d";
            timeFormat = "h:mm tt";
        }

        #region Public
        /// <summary>
        /// A new array is built on each call from a fresh list, so changes made by the caller do
        /// not affect this model or later calls.
        /// </summary>
        public string[] GetPrintStringZebra()
        {
            return GetPrintString().ToArray();
        }

        /// <summary>
        /// Builds a new list on every call, always with exactly 28 entries. Position is the layout:
        /// index 0 is the organization, index 14 the formulas text, index 27 the permit numbers.
        /// Inserting, removing or reordering a line shifts every later index.
        /// </summary>
        public IEnumerable<string> GetPrintString()
        {
            var printList = new List<string>();

            printList.Add(OrganizationName ?? "");
            printList.Add(GroupName ?? "");
            printList.Add(ReportNumber ?? "");
            printList.Add(CitationTypeName ?? "");
            // Indices 4 and 5 are both empty when CitationOccurredDate has no value, which the
            // formatted properties would also return.
            printList.Add((CitationOccurredDate.HasValue ? RecordDateDateFormatted : ""));
            printList.Add((CitationOccurredDate.HasValue ? RecordDateTimeFormatted : ""));
            printList.Add(OfficerFullName ?? "");
            printList.Add(LocationName ?? "");
            printList.Add(LocationAddressName ?? "");
            printList.Add(SpecificLocationName ?? "");
            // The raw ViolationsName goes in with its backslash-ampersand separators intact. The
            // trimming and line breaks of ViolationsNamePrintPreview are not applied here.
            printList.Add(ViolationsName ?? "");
            printList.Add(ViolationsAmountText ?? "");
            // Same text as PaymentDueDateFormatted, computed inline with dateFormat, at index 12.
            printList.Add((PaymentDueDate.HasValue ? PaymentDueDate.Value.ToString(dateFormat) : ""));
            // Index 13 matches IsWarningText: an unset or false flag prints "NO".
            printList.Add((IsWarning == true ? "YES" : "NO"));
            // Index 14 closes the citation block. The violator block follows at indices 15 through
            // 18.
            printList.Add(CitationPrintFormulasText ?? string.Empty);

            // Only the combined violator name is printed. The separate first, middle and last name
            // properties do not go into the list.
            printList.Add(ViolatorToPrintName ?? "");
            printList.Add(ViolatorToPrintDateOfBirth ?? "");
            printList.Add(ViolatorToPrintDriversLicense ?? "");
            printList.Add(ViolatorToPrintAddress ?? "");

            // Vehicle lines fill indices 19 through 25, from plate type to color.
            // VehicleToPrintStyle is not among them.
            printList.Add(VehicleToPrintPlateTypeName ?? "");
            printList.Add(VehicleToPrintLicensePlate ?? "");
            printList.Add(VehicleToPrintLicenseState ?? "");
            printList.Add(VehicleToPrintVin ?? "");
            printList.Add(VehicleToPrintMake ?? "");
            printList.Add(VehicleToPrintModel ?? "");
            printList.Add(VehicleToPrintColor ?? "");
            // Notes comes from the base model and sits at index 26, between the vehicle color and
            // the permit numbers, not at the end of the list.
            printList.Add(Notes ?? string.Empty);
            // Permit numbers take the last slot, index 27, so any new line added after this one
            // becomes index 28.
            printList.Add(VehicleToPrintPermitNumbers ?? string.Empty);

            return printList;
        }
        #endregion
    }
}
