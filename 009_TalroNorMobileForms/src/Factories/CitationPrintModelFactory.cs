/*
 * Builds a print-ready citation model from an edited citation model. Create copies the scalar
 * fields, takes a Clone() of each nested object and of every violation, contact and vehicle, and
 * then runs a fixed series of private steps that fill the derived print text. These steps read
 * caches for printer settings, locations, dictionary values, users and payment formulas. Date and
 * time formats and violation names come from services resolved through DI instead. If any step
 * throws, the error is logged and Create returns null instead of a model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Logger = Common.Mobile.Core.Utilities.Logger;

namespace TalroNor.Mobile.Forms.Factories
{
    /// <summary>
    /// Holds five cache-backed data services passed in through the constructor. The static helpers
    /// at the bottom resolve their own services from DI on each call.
    /// </summary>
    public class CitationPrintModelFactory : ICitationPrintModelFactory
    {
        private readonly IPrinterSettingsData _printerSettingsData;
        private readonly IUserData _userData;
        private readonly ILocationData _locationData;
        private readonly ICitationData _citationData;
        private readonly IDictionaryData _dictionaryData;

        public CitationPrintModelFactory(IPrinterSettingsData printerSettingsData, IUserData userData, ILocationData locationData,
            ICitationData citationData, IDictionaryData dictionaryData)
        {
            _printerSettingsData = printerSettingsData;
            _userData = userData;
            _locationData = locationData;
            _citationData = citationData;
            _dictionaryData = dictionaryData;
        }

        /// <summary>
        /// Clones the data from one model to another
        /// </summary>
        /// <param name="citationModel"></param>
        /// <returns></returns>
        public CitationPrintModel Create(CitationModel citationModel)
        {
            // Read once so the same company name goes to the print model constructor and to the
            // error log.
            var companyName = ZenmerelMobileSession.CompanyName;
            var model = new CitationPrintModel(companyName)
            {
                CitationOccurredDate = citationModel.CitationOccurredDate,
                ReferenceNumber = citationModel.ReferenceNumber,
                TrackingNumber = citationModel.TrackingNumber,
                dateFormat = GetDateFormat(citationModel.GroupId),
                timeFormat = GetTimeFormat(citationModel.GroupId),
                Notes = citationModel.Notes,
                CitationType = citationModel.CitationType?.Clone(),
                Disposition = citationModel.Disposition?.Clone(),
                FineAmount = citationModel.FineAmount,
                Group = citationModel.Group?.Clone(),
                IsMandatoryCourtAppearance = citationModel.IsMandatoryCourtAppearance,
                IsWarning = citationModel.IsWarning,
                PaymentDueDate = citationModel.PaymentDueDate,
                Officer = citationModel.Officer?.Clone(),
                LocationId = citationModel.LocationId,
                LocationAddressModel = citationModel.LocationAddressModel?.Clone(),
                ReportId = citationModel.ReportId,
                IsMultipleFieldAddress = citationModel.IsMultipleFieldAddress,
                ReportOfflineNumber = citationModel.ReportOfflineNumber,
            };
            // CitationType may be null after cloning, in which case the name is left empty.
            model.CitationTypeName = model.CitationType != null ? GetAutoCompleteObjectText(model.CitationType) : string.Empty;
            // Fills the print model's collections with clones. CreateViolations, CreateViolator,
            // CreateVehicle and the formula text then read these clones, not the source lists.
            model.Violations.ReplaceRange(citationModel.Violations.Select(x => x.Clone()));
            model.Contacts.ReplaceRange(citationModel.Contacts.Select(x => x.Clone()));
            model.Vehicles.ReplaceRange(citationModel.Vehicles.Select(x => x.Clone()));

            // Each step fills one part of the print model. If one step throws, the rest are
            // skipped and no model is returned, so a partly filled one is never printed.
            try
            {
                CreateCustomText(model);
                CreateViolations(model);
                CreateOfficerFullName(model);
                CreateLocation(citationModel, model);
                CreateSpecificLocationName(model);
                CreateViolator(citationModel, model);
                CreateVehicle(model);
                CreateCitationFormulas(citationModel, model);
            }
            catch (Exception e)
            {
                // Callers of Create must handle a null result.
                Logger.LogError(e, companyName, ZenmerelMobileSession.UserName);
                return null;
            }

            return model;
        }

        /// <summary>
        /// Formulas are fetched from the cache by group and by the violation ids of the source
        /// model. They are stored on the print model before the text is rendered, because
        /// GetCitationPrintFormulasText reads them from there.
        /// </summary>
        private void CreateCitationFormulas(CitationModel citationModel, CitationPrintModel citationPrintModel)
        {
            var violationsList = citationModel.Violations.Select(x => x.ViolationId).ToList();
            citationPrintModel.CitationPaymentFormulas =
                _citationData.GetCitationPaymentFormulasFromCacheByGroupIdForViolations(citationModel.GroupId, violationsList);
            citationPrintModel.CitationPrintFormulasText = GetCitationPrintFormulasText(citationPrintModel);
        }

        private void CreateVehicle(CitationPrintModel citationPrintModel)
        {
            // Only one vehicle is printed: the one with the earliest RecordDate. With no vehicles,
            // every VehicleToPrint field stays unset.
            var vehiclesOrderedList = citationPrintModel.Vehicles.OrderBy(x => x.RecordDate).ToList();
            if (vehiclesOrderedList?.Count > 0)
            {
                var vehicle = vehiclesOrderedList.First();
                // Lookup fields go through GetAutoCompleteObjectText so that a placeholder Default
                // entry prints as empty text.
                citationPrintModel.VehicleToPrintPlateTypeName = GetAutoCompleteObjectText(vehicle.PlateType);
                citationPrintModel.VehicleToPrintLicensePlate = vehicle.Plate;
                citationPrintModel.VehicleToPrintLicenseState = vehicle.PlateState;
                citationPrintModel.VehicleToPrintVin = vehicle.Vin;
                citationPrintModel.VehicleToPrintMake = GetAutoCompleteObjectText(vehicle.VehicleMake);
                citationPrintModel.VehicleToPrintStyle = GetAutoCompleteObjectText(vehicle.VehicleStyle);
                citationPrintModel.VehicleToPrintColor = GetAutoCompleteObjectText(vehicle.VehicleColor);
                citationPrintModel.VehicleToPrintModel = vehicle.Model;
                citationPrintModel.VehicleToPrintPermitNumbers = vehicle.PermitNumbersCache;
            }
        }

        private void CreateViolator(CitationModel citationModel, CitationPrintModel citationPrintModel)
        {
            // As with vehicles, only the contact with the earliest RecordDate is printed as the
            // violator.
            var contactsOrderedList = citationPrintModel.Contacts.OrderBy(x => x.RecordDate).ToList();
            if (contactsOrderedList?.Count > 0)
            {
                var citationContact = contactsOrderedList.First();
                // First and last name are joined with a space, so a contact with neither prints as
                // a single space.
                citationPrintModel.ViolatorToPrintName = $"{citationContact.FirstName} {citationContact.LastName}";
                if (citationContact.DateOfBirth.IsDateOfBirthSet())
                {
                    // "d" is the current culture's short date pattern. The date is left unset when
                    // IsDateOfBirthSet reports no real birth date.
                    citationPrintModel.ViolatorToPrintDateOfBirth = citationContact.DateOfBirth.ToString("d");
                }

                citationPrintModel.ViolatorToPrintDriversLicense = citationContact.DriversLicense;
                citationPrintModel.ViolatorToPrintFirstName = citationContact.FirstName;
                citationPrintModel.ViolatorToPrintLastName = citationContact.LastName;
                citationPrintModel.ViolatorToPrintMiddleName = citationContact.MiddleName;

                // address piece
                var addresses = citationContact.Addresses.OrderByDescending(x => x.RecordDateString).ToList();
                if (addresses?.Count > 0)
                {
                    var primaryAddress = addresses.First();
                    citationPrintModel.ContactAddressType = GetAutoCompleteObjectText(primaryAddress.AddressType);
                    citationPrintModel.ContactStreetNumber = primaryAddress.StreetNumber;
                    citationPrintModel.ContactStreetDirection = GetAutoCompleteObjectText(primaryAddress.StreetDirection);
                    citationPrintModel.ContactStreetName = primaryAddress.StreetName;
                    citationPrintModel.ContactStreetType = GetAutoCompleteObjectText(primaryAddress.StreetType);
                    citationPrintModel.ContactApartment = primaryAddress.Apartment;
                    citationPrintModel.ContactCity = primaryAddress.City;
                    citationPrintModel.ContactState = primaryAddress.State;
                    citationPrintModel.ContactZip = primaryAddress.Zip;
                    citationPrintModel.ContactCountry = primaryAddress.Country;
                    // The address text follows the source citation's IsMultipleFieldAddress flag,
                    // the same flag that picks the location format.
                    citationPrintModel.ViolatorToPrintAddress = primaryAddress.AddressText(citationModel.IsMultipleFieldAddress);
                }
            }
        }

        private void CreateSpecificLocationName(CitationPrintModel citationPrintModel)
        {
            // Multiple-field addresses print the whole cloned location address. Otherwise only its
            // street name is used.
            citationPrintModel.SpecificLocationName = citationPrintModel.IsMultipleFieldAddress
                ? GetFullAddress(citationPrintModel)
                : GetStreetName(citationPrintModel);
        }

        private string GetFullAddress(CitationPrintModel citationPrintModel)
        {
            var model = citationPrintModel.LocationAddressModel;
            // Every part after the street number gets a leading space, so empty parts leave
            // doubled spaces. Direction and street type print their raw AutoCompleteObjectText
            // here; they do not pass through GetAutoCompleteObjectText.
            var stringBuilder = new StringBuilder(model.StreetNumber)
                .Append($" {model.StreetDirection.AutoCompleteObjectText}")
                .Append($" {model.StreetName}")
                .Append($" {model.StreetType.AutoCompleteObjectText}")
                .Append($" {model.Apartment}")
                .Append($" {model.City}")
                .Append($" {model.State}")
                .Append($" {model.Zip}")
                .Append($" {model.Country}");
            return stringBuilder.ToString();
        }

        private string GetStreetName(CitationPrintModel citationPrintModel)
        {
            // A blank or whitespace-only street name is printed as empty text.
            if (string.IsNullOrWhiteSpace(citationPrintModel.LocationAddressModel.StreetName))
            {
                return string.Empty;
            }
            return citationPrintModel.LocationAddressModel.StreetName;
        }

        private void CreateLocation(CitationModel citationModel, CitationPrintModel citationPrintModel)
        {
            // Both names are reset first, so a LocationId of zero or less, or a cache miss, prints
            // empty text.
            citationPrintModel.LocationName = string.Empty;
            citationPrintModel.LocationAddressName = string.Empty;
            if (citationPrintModel.LocationId > 0)
            {
                var hLocation = _locationData.GetLocationCacheById(citationPrintModel.LocationId);
                if (hLocation != null)
                {
                    // LocationName comes from the location cache. LocationAddressName is built
                    // from the separate address cache entry for the same id.
                    citationPrintModel.LocationName = hLocation.FullString;
                }

                var locationModel = _locationData.GetLocationAddressCacheById(citationPrintModel.LocationId);
                citationPrintModel.LocationAddressName = string.Empty;
                // The address text is only built for single-field addresses. Multiple-field
                // citations keep it empty and use SpecificLocationName instead.
                if (!citationModel.IsMultipleFieldAddress && locationModel != null)
                {
                    // Direction and street type ids are turned into text through the group's
                    // dictionary, using the categories "Direction" and "C_StreetType". The text is
                    // kept only when the id is greater than zero.
                    var directionString = _dictionaryData.GetDictionaryValueFromId(locationModel.DirectionId, citationPrintModel.GroupId, "Direction");
                    var streetTypeString = _dictionaryData.GetDictionaryValueFromId(locationModel.StreetTypeId, citationPrintModel.GroupId, "C_StreetType");
                    var locationStrings = new List<string>{ locationModel.StreetNumber,
                                    locationModel.DirectionId > 0? directionString : string.Empty, locationModel.StreetName,
                                    locationModel.StreetTypeId > 0 ? streetTypeString : string.Empty, locationModel.Apartment,
                                    locationModel.City, locationModel.State,locationModel.Zip, locationModel.Country};
                    // Blank parts are dropped before joining with single spaces. For example,
                    // number "100", direction id 0, street "Oak", type "St", city "Springfield"
                    // and the rest blank gives "100 Oak St Springfield".
                    citationPrintModel.LocationAddressName = string.Join(" ",
                        locationStrings.Where(m => !string.IsNullOrWhiteSpace(m)).ToList()) ?? "";
                }
            }
        }

        private void CreateOfficerFullName(CitationPrintModel citationPrintModel)
        {
            citationPrintModel.OfficerFullName = string.Empty;
            // The officer's CitationName from the user cache is preferred. If it is blank, the
            // officer's FullName is used instead, which is empty if Officer is null.
            var user = (_userData.GetUserByIdFromCache(citationPrintModel?.Officer?.Id));

            // CitationName is trimmed before use, but the FullName fallback is not.
            if (!string.IsNullOrWhiteSpace(user?.CitationName))
            {
                citationPrintModel.OfficerFullName = user.CitationName.Trim();
                return;
            }

            citationPrintModel.OfficerFullName = citationPrintModel.Officer?.FullName ?? string.Empty;
        }

        private void CreateViolations(CitationPrintModel citationPrintModel)
        {
            var violationText = new StringBuilder();
            // Violations with an empty Name are skipped. Each kept one is written as "Name
            // (Description) \&", so "A1" with "Speeding" gives "A1 (Speeding) \&". With no
            // description it gives "A1  \&" with two spaces. Entries are concatenated with nothing
            // between them but that trailing token.
            citationPrintModel.Violations.Where(v => !string.IsNullOrEmpty(v.Name)).ToList().ForEach(v =>
            {
                violationText.AppendFormat("{0} {1} {2}", v.Name,
                    !string.IsNullOrEmpty(v.Description) ? $"({v.Description})" : string.Empty, "\\&");
            });

            citationPrintModel.ViolationsName = violationText.ToString();

            // A warning always prints a literal $0.00 whatever the fines are, and a null IsWarning
            // counts as not a warning.
            if (citationPrintModel.IsWarning.GetValueOrDefault())
            {
                citationPrintModel.ViolationsAmountText = $"$0.00";
            }
            else
            {
                // The sum covers every violation, including unnamed ones left out of
                // ViolationsName. It is formatted as the current culture's currency, so fines of
                // 25 and 50 give "$75.00" in en-US.
                var fineAmount = citationPrintModel.Violations.Select(v => v.FineAmount).Sum();
                citationPrintModel.ViolationsAmountText = $"{fineAmount:C}";
            }
        }

        private void CreateCustomText(CitationPrintModel citationPrintModel)
        {
            // Printer settings are cached per group. When settings exist, only non-empty header
            // and footer texts overwrite the model's values; otherwise the model keeps what its
            // constructor set. With no settings, both texts are cleared.
            var printerSetting = _printerSettingsData.GetPrinterSettingsByGroupIdCache(citationPrintModel.GroupId);
            if (printerSetting != null)
            {
                if (!string.IsNullOrEmpty(printerSetting.CustomHeaderText))
                    citationPrintModel.CustomHeaderText = printerSetting.CustomHeaderText;
                if (!string.IsNullOrEmpty(printerSetting.CustomFooterText))
                    citationPrintModel.CustomFooterText = printerSetting.CustomFooterText;
            }
            else
            {
                citationPrintModel.CustomHeaderText = "";
                citationPrintModel.CustomFooterText = "";
            }
        }

        /// <summary>
        /// Returns just the text portion of AutoCompleteObjectText for printing
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string GetAutoCompleteObjectText(AutoCompleteObject obj)
        {
            // Matching the text of AutoCompleteObject.Default marks an unchosen lookup, which
            // prints as empty text.
            if (obj.AutoCompleteObjectText == AutoCompleteObject.Default.AutoCompleteObjectText)
            {
                return string.Empty;
            }

            return obj.AutoCompleteObjectText;
        }

        private static string GetCitationPrintFormulasText(CitationPrintModel citationPrintModel)
        {
            // There is no formula text for a warning or when there are no formulas. Only IsWarning
            // equal to true suppresses it; null does not.
            if (citationPrintModel.CitationPaymentFormulas == null || citationPrintModel.CitationPaymentFormulas.Count <= 0 ||
                citationPrintModel.IsWarning == true)
            {
                return string.Empty;
            }

            var text = new StringBuilder();

            // Runs Count / 2 times, so the formula list is read as pairs: one "initial" and one
            // "final" per violation. With 4 formulas it runs twice; with an odd count the last
            // formula is never printed. Both filtered lists are indexed by i, and a missing
            // "initial" or "final" entry for a pass is skipped.
            for (int i = 0; i < citationPrintModel.CitationPaymentFormulas.Count / 2; i++)
            {
                // Formula dates count from the payment due date when one is set, and otherwise
                // from the date the citation occurred. A Days value of 30 therefore prints 30 days
                // after the due date.
                var baseDate = citationPrintModel.PaymentDueDate.HasValue ? citationPrintModel.PaymentDueDate.Value : citationPrintModel.CitationOccurredDate.Value;
                // TriggerType is lowercased, so "Initial" and "INITIAL" both match. The same
                // filter is rebuilt on every pass and gives the same list each time.
                var initialFormulas = citationPrintModel.CitationPaymentFormulas.Where(f => f.TriggerType.ToLower().Equals("initial")).ToList();
                var initialFormula = initialFormulas.ElementAtOrDefault(i);
                // The header line with the violation name is written only when the initial formula
                // names a violation. Its days and amount line is handled separately below.
                if (initialFormula?.ViolationId != null)
                {
                    var violationName = GetHViolation(initialFormula.ViolationId.Value);
                    text.AppendLine("Fine amount for " + violationName.FullString + " will change to the following amount(s) on the following date(s) for failure to pay:");
                }
                if (initialFormula?.Days != null)
                {
                    var initialFormulaDate = baseDate.AddDays(initialFormula.Days.Value);
                    // Each step is worked out from the violation's own FineAmount, not from the
                    // previous step. So an "initial" +10 and a "final" +20 on a 50 fine print 60
                    // and 70.
                    var initialAmount = GetInitialOrFineAmount(initialFormula.MathOperator, GetViolationFineAmount(citationPrintModel, initialFormula.ViolationId), initialFormula.Amount);
                    // Dates print as MM/dd/yy and amounts as culture currency. Amounts are rounded
                    // to two places away from zero, so 50 / 3 = 16.666… prints 16.67.
                    text.AppendLine(string.Format("- {0:MM/dd/yy} - {1:C}", initialFormulaDate, Math.Round(initialAmount, 2, MidpointRounding.AwayFromZero)));
                }

                var finalFormulas = citationPrintModel.CitationPaymentFormulas.Where(f => f.TriggerType.ToLower().Equals("final")).ToList();
                var finalFormula = finalFormulas.ElementAtOrDefault(i);
                // A final formula adds only its date and amount line, under the header written for
                // the initial formula of the same pass.
                if (finalFormula?.Days != null)
                {
                    var finalFormulaDate = baseDate.AddDays(finalFormula.Days.Value);
                    var finalAmount = GetInitialOrFineAmount(finalFormula.MathOperator, GetViolationFineAmount(citationPrintModel, finalFormula.ViolationId), finalFormula.Amount);
                    text.AppendLine(string.Format("- {0:MM/dd/yy} - {1:C}", finalFormulaDate, Math.Round(finalAmount, 2, MidpointRounding.AwayFromZero)));
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// Applies the formula's operator to the base fine. The operator is trimmed, so " * "
        /// works, and any unrecognised operator adds like "+". For example, a fine of 100 with "*"
        /// and amount 1.5 gives 150. A null fine gives 0.00 whatever the operator.
        /// </summary>
        private static decimal GetInitialOrFineAmount(string mathOperator, decimal? fineAmount, decimal amount)
        {
            if (fineAmount != null)
            {
                switch (mathOperator.Trim())
                {
                    case "-":
                        return fineAmount.Value - amount;
                    case "*":
                        return fineAmount.Value * amount;
                    case "/":
                        return fineAmount.Value / amount;
                    case "+":
                        return fineAmount.Value + amount;
                    default:
                        return fineAmount.Value + amount;
                }
            }
            return 0.00m;
        }

        private static decimal? GetViolationFineAmount(CitationPrintModel citationPrintModel, int? violationId)
        {
            // A formula is matched to a violation by id in the print model's cloned violations.
            // With no match, the citation-level FineAmount is used as the base.
            var violation = citationPrintModel.Violations.FirstOrDefault(v => v.ViolationId == violationId);
            return violation != null ? violation.FineAmount : citationPrintModel.FineAmount;
        }

        private static string GetDateFormat(int? groupId)
        {
            // A new lookup runs on every call. When the group has no "DateFormatOverride" setting,
            // the empty string is returned, leaving the format choice to the print model.
            var systemSettingsData = DI.Get<ISystemSettingsData>();
            var ind = systemSettingsData.GetIndividualSystemSetting(groupId, "DateFormatOverride");
            return ind != null ? ind.Data : string.Empty;
        }

        private static string GetTimeFormat(int? groupId)
        {
            var systemSettingsData = DI.Get<ISystemSettingsData>();
            var ind = systemSettingsData.GetIndividualSystemSetting(groupId, "TimeMode");
            // "MILITARY" is matched regardless of case and gives a 24-hour "HHmm" format, as in
            // 1430. Any other value, or no setting at all, gives "hh:mm tt", as in 02:30 PM.
            return ind != null && ind.Data.ToUpper().Equals("MILITARY") ? "HHmm" : "hh:mm tt";
        }

        private static HViolation GetHViolation(int id)
        {
            // Resolves ViolationData from DI by its concrete type on each call. The returned
            // violation is used for its FullString in the formula header.
            var violationData = DI.Get<ViolationData>();
            var hViolation = violationData.GetHViolationById(id);
            return hViolation;
        }
    }
}
