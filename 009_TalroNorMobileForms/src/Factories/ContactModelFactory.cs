/*
 * Turns stored contact records into ContactModel objects for a report. Create(reportId, groupId)
 * fetches the report's contacts and maps each one through Create(contact, groupId). That overload
 * copies the scalar fields and reads the group's measurement setting. It then resolves each
 * dictionary id to an AutoCompleteObject through the cached dictionary rows, and attaches the
 * contact's active phones and addresses. GetCautionsAndTrespasses is a separate step a caller runs
 * on a finished model; it fills caution and trespass data from the entity only while the app is
 * not in offline mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Utilities;
using TELRETIA.Portable.DTO.Contact;

namespace TalroNor.Mobile.Forms.Factories
{
    public class ContactModelFactory : IContactModelFactory
    {
        private readonly IDictionaryData _dictionaryData;
        private readonly IContactData _contactData;
        private readonly IOfflineManager _offlineManager;
        private readonly ISystemSettingsData _systemSettingsData;

        public ContactModelFactory(IDictionaryData dictionaryData,
                                   IContactData contactData,
                                   IOfflineManager offlineManager,
                                   ISystemSettingsData systemSettingsData)
        {
            _dictionaryData = dictionaryData;
            _contactData = contactData;
            _offlineManager = offlineManager;
            _systemSettingsData = systemSettingsData;
        }

        /// <summary>
        /// Returns a new empty list when the data layer gives back null or no contacts, so this
        /// method never hands a caller null.
        /// </summary>
        public List<ContactModel> Create(Guid reportId, int groupId)
        {
            var contactList = _contactData.GetContactsByReportId(reportId);

            if (contactList?.Count > 0)
            {
                // Each contact triggers its own measurement-setting read, plus dictionary, phone
                // and address lookups; groupId passes through unchanged to every model.
                return contactList.Select(c => Create(c, groupId)).ToList();
            }

            return new List<ContactModel>();
        }

        /// <summary>
        /// The measurement flag is resolved before the model is built so it can be set inside the
        /// object initializer.
        /// </summary>
        public ContactModel Create(Contact contact, int groupId)
        {
            var isMetric = GetIsMetricValue(groupId);

            // A missing MasterNameId becomes 0 and a missing ContactTypeId becomes -1. DateOfBirth
            // is converted from its stored string by BlankDate rather than copied.
            var contactModel = new ContactModel
            {
                EntityId = contact.ContactId,
                ReferenceId = contact.ReferenceId,
                ReportId = contact.ReportId.ToString(),
                IsInactive = contact.IsInactive,
                Recorder = contact.Recorder,
                RecordDate = contact.RecordDate,
                GroupId = groupId,
                MasterNameId = contact.MasterNameId ?? 0,
                FirstName = contact.FirstName,
                MiddleName = contact.MiddleName,
                LastName = contact.LastName,
                ContactTypeId = contact.ContactTypeId ?? -1,
                DateOfBirth = BlankDate.ConvertStringToDateOfBirth(contact.DateOfBirth),
                Email = contact.Email,
                DriversLicense = contact.DriversLicenseNumber,
                DriversLicenseState = contact.DriversLicenseState,
                SSN = contact.SSNumber,
                Height = contact.Height,
                Weight = contact.Weight,
                Clothing = contact.Clothing,
                IsCreatedOffline = contact.IsCreatedOffline,
                IsMetric = isMetric,
            };
            // ContactTypeId always holds a value here because of the -1 fallback, so a contact
            // without a type looks up id -1. When no row matches, ContactTypeText falls back to an
            // empty string.
            var dict = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(contactModel.ContactTypeId.Value, DictionaryName.ContactType.ToString());
            contactModel.ContactTypeText = dict?.Value ?? string.Empty;
            // These lookups use the raw nullable ids from the contact. An absent or non-positive
            // id gives Default, while a positive id missing from the cache gives null; see
            // SetAutoCompleteObject.
            contactModel.ContactType = SetAutoCompleteObject(contact.ContactTypeId, DictionaryName.ContactType.ToString());
            contactModel.Gender = SetAutoCompleteObject(contact.GenderId, DictionaryName.Gender.ToString());
            contactModel.RaceEthnicity = SetAutoCompleteObject(contact.RaceId, DictionaryName.C_Race.ToString());
            contactModel.HairColor = SetAutoCompleteObject(contact.HairColorId, DictionaryName.HairColor.ToString());
            contactModel.EyeColor = SetAutoCompleteObject(contact.EyeColorId, DictionaryName.EyeColor.ToString());
            contactModel.ApproximateAge = SetAutoCompleteObject(contact.AgeId, DictionaryName.Age.ToString());
            contactModel.Build = SetAutoCompleteObject(contact.BuildId, DictionaryName.Build.ToString());
            contactModel.Demeanor = SetAutoCompleteObject(contact.DemeanorId, DictionaryName.Demeanor.ToString());

            // Phone Numbers
            contactModel.PhoneNumbers.AddRange(GetContactModelPhones(contact.ContactId), System.Collections.Specialized.NotifyCollectionChangedAction.Add);

            // Addresses
            contactModel.Addresses.AddRange(GetContactAddresses(contact.ContactId), System.Collections.Specialized.NotifyCollectionChangedAction.Add);

            return contactModel;
        }

        /// <summary>
        /// In offline mode the model comes back unchanged. Otherwise a missing entity sets all
        /// three properties to null, and a missing MasterName sets only MasterUseCautions to null.
        /// The same instance that was passed in is returned.
        /// </summary>
        public async Task<ContactModel> GetCautionsAndTrespasses(ContactModel contactModel)
        {
            // Cautions and Trespasses not available when offline right now
            if (!_offlineManager.IsOfflineMode)
            {
                var entity = await _contactData.GetEntityByIdAsync(contactModel.EntityId);
                contactModel.MasterUseCautions = entity?.MasterName?.UseCaution;
                contactModel.EntityUseCautions = entity?.UseCaution;
                contactModel.Trespasses = entity?.Trespasses;
            }

            return contactModel;
        }

        /// <summary>
        /// Inactive rows are skipped, so every address model produced has IsInactive false. Address
        /// type, direction and street type ids go through the same dictionary mapping as the
        /// contact fields.
        /// </summary>
        private IEnumerable<ContactAddressModel> GetContactAddresses(int contactId)
        {
            var contactAddresses = _contactData.GetContactAddressesByContactId(contactId);
            var contactAddressModelList = new List<ContactAddressModel>();
            foreach (var contactAddress in contactAddresses)
            {
                if (contactAddress.IsInactive)
                    continue;

                var contactAddressModel = new ContactAddressModel
                {
                    Id = contactAddress.ContactAddressId,
                    IsInactive = contactAddress.IsInactive,
                    EntityId = contactAddress.ContactId,
                    RecordDate = contactAddress.RecordDate,
                    Recorder = contactAddress.Recorder,
                    ReferenceId = contactAddress.ReferenceId,
                    AddressType = SetAutoCompleteObject(contactAddress.AddressTypeId, DictionaryName.AddressType.ToString()),
                    Apartment = contactAddress.Apartment,
                    City = contactAddress.City,
                    Country = contactAddress.Country,
                    State = contactAddress.State,
                    StreetDirection = SetAutoCompleteObject(contactAddress.DirectionId, DictionaryName.Direction.ToString()),
                    StreetName = contactAddress.StreetName,
                    StreetNumber = contactAddress.StreetNumber,
                    StreetType = SetAutoCompleteObject(contactAddress.StreetTypeId, DictionaryName.C_StreetType.ToString()),
                    Zip = contactAddress.Zip
                };

                contactAddressModelList.Add(contactAddressModel);
            }

            return contactAddressModelList;
        }

        /// <summary>
        /// Mirrors GetContactAddresses for phones: inactive rows are dropped and PhoneTypeId is
        /// resolved to an AutoCompleteObject.
        /// </summary>
        private List<ContactPhoneModel> GetContactModelPhones(int contactId)
        {
            var contactPhones = _contactData.GetContactPhonesByContactId(contactId);
            var contactPhonesModelList = new List<ContactPhoneModel>();
            foreach (var contactPhone in contactPhones)
            {
                if (contactPhone.IsInactive)
                    continue;

                var contactPhoneModel = new ContactPhoneModel
                {
                    Id = contactPhone.ContactPhoneId,
                    IsInactive = contactPhone.IsInactive,
                    EntityId = contactPhone.ContactId,
                    PhoneNumber = contactPhone.PhoneNumber,
                    Extension = contactPhone.Extension,
                    RecordDate = contactPhone.RecordDate,
                    Recorder = contactPhone.Recorder,
                    PhoneType = SetAutoCompleteObject(contactPhone.PhoneTypeId, DictionaryName.PhoneType.ToString()),
                    ReferenceId = contactPhone.ReferenceId,
                };

                contactPhonesModelList.Add(contactPhoneModel);
            }

            return contactPhonesModelList;
        }

        #region Private Methods

        /// <summary>
        /// Upper-cases the group's MeasurementSystem setting and compares it to METRIC. For example
        /// "metric" yields true, and a missing setting makes the comparison null == "METRIC", which
        /// yields false.
        /// </summary>
        private bool GetIsMetricValue(int? groupId)
        {
            var systemSetting = _systemSettingsData.GetIndividualSystemSetting(groupId, "MeasurementSystem");

            return systemSetting?.Data.ToUpper() == "METRIC";
        }

        /// <summary>
        /// Has three outcomes. A null, zero or negative id gives AutoCompleteObject.Default. A
        /// positive id with a cached row gives an object holding the row's Value, the id and an
        /// empty third argument. A positive id with no cached row gives null.
        /// </summary>
        private AutoCompleteObject SetAutoCompleteObject(int? dictionaryId, string dictionaryName)
        {
            if (!dictionaryId.HasValue || dictionaryId <= 0)
                return AutoCompleteObject.Default;

            var locationTypeItem = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);
            return locationTypeItem != null ? new AutoCompleteObject(locationTypeItem.Value, dictionaryId.Value, "") : null;
        }

        #endregion
    }
}
