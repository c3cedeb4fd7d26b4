/*
 * Builds a ContactModel from a MasterName, returning null for null input. Person-level fields come
 * from the MasterName itself. Report-specific fields, addresses and phones come from its first
 * entity only, and active addresses and phones are converted by the address and phone mappers. A
 * thumbnail is sought first by entity and then by master name. Coded traits are resolved through
 * the cached dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Controls;
using TELRETIA.Common.Extensions;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Utilities;
using TalroNor.Mobile.Forms.Models;

namespace TELRETIA.Dto
{
    public static class MasterNameExtensions
    {
        public static ContactModel ToContactModel(
            this MasterName masterNameContact)
        {
            if (masterNameContact == null)
            {
                return null;
            }

            // An entity key below 1 is rewritten to -1 on the caller's own MasterName object. The
            // EntityId below and the thumbnail check then see -1.
            if (masterNameContact.Entities?[0]?.pk_Entity < 1)
            {
                masterNameContact.Entities[0].pk_Entity = -1;
            }

            // RecordDate must be numeric text, because long.Parse throws otherwise; the parsed
            // number is then passed to FromUnixTime. Missing weight and height become 0, and a
            // missing inactive flag becomes false.
            var contactModel = new ContactModel()
            {
                IsMinor = masterNameContact.Entities[0].IsMinor.GetValueOrDefault(),
                MasterNameId = masterNameContact.Entities[0]?.fk_MasterName ?? 0,
                FirstName = masterNameContact.FirstName,
                MiddleName = masterNameContact.MiddleName,
                LastName = masterNameContact.LastName,
                RecordDate = long.Parse(masterNameContact.RecordDate).FromUnixTime(),
                EntityId = masterNameContact.Entities[0].pk_Entity,
                ReportId = masterNameContact.Entities[0].fk_Report,
                ContactTypeId = masterNameContact.Entities[0].fk_ContactType,
                IsInactive = masterNameContact.Entities[0].IsInactive ?? false,
                Email = masterNameContact.Email,
                DriversLicense = masterNameContact.Entities[0].DriversLicenseNumber,
                DriversLicenseState = masterNameContact.Entities[0].DriversLicenseState,
                SSN = masterNameContact.Entities[0].SSNumber,
                Clothing = masterNameContact.Entities[0].Clothing,
                Weight = masterNameContact.Entities[0].Weight ?? 0,
                Height = masterNameContact.Entities[0].Height ?? 0,
            };

            // Cautions and trespasses are assigned only when non-empty; otherwise the model keeps
            // its own defaults.
            if (masterNameContact.UseCaution?.Count > 0)
            {
                contactModel.MasterUseCautions = masterNameContact.UseCaution;
            }
            if (masterNameContact.Trespasses?.Count > 0)
            {
                contactModel.Trespasses = masterNameContact.Trespasses;
            }

            if (masterNameContact.Entities[0].Addresses?.Count > 0)
            {
                // Inactive addresses are dropped. Each remaining address is mapped into a fresh
                // model and replaces the collection's contents.
                contactModel.Addresses.ReplaceRange(
                    masterNameContact.Entities[0].Addresses
                        .Where(e => !e.IsInactive)
                        .Select(e => e.ToContactAddressModel())
                        .ToList()
                );
            }
            if (masterNameContact.Entities[0].phones?.Count > 0)
            {
                contactModel.PhoneNumbers.ReplaceRange(
                    masterNameContact.Entities[0].phones
                        .Where(e => !e.IsInactive)
                        .Select(e => e.ToContactPhoneModel())
                        .ToList()
                );
            }

            // The thumbnail is looked up by entity only when EntityId is positive. If none is
            // found or its data is blank, the media for the master name Id is tried instead.
            DigitalMediaManager thumbnail = null;
            var digitalMediaData = DI.Get<DigitalMediaData>();
            if (contactModel.EntityId > 0)
            {
                thumbnail = digitalMediaData.GetDigitalMediaManagerForThumbnailByParentId(contactModel.EntityId.ToString(), -1, (int)TELRETIA.Common.Enums.ItemType.Entity);
            }
            if (string.IsNullOrWhiteSpace(thumbnail?.DigitalMediaData))
            {
                if (masterNameContact != null && masterNameContact.Id > 0)
                {
                    thumbnail = digitalMediaData.GetDigitalMediaForEntity(masterNameContact.Id.Value, -1);
                }
            }
            // DigitalMedia is left untouched when neither lookup yields data.
            if (!string.IsNullOrWhiteSpace(thumbnail?.DigitalMediaData))
            {
                contactModel.DigitalMedia = thumbnail.DigitalMediaData;
            }

            contactModel.DateOfBirth = BlankDate.ConvertStringToDateOfBirth(masterNameContact.DateOfBirth);
            // Every lookup reads the first entity's foreign keys. A null key or unknown row gives
            // AutoCompleteObject.Default.
            contactModel.ContactType = GetFromDictionary(masterNameContact.Entities[0].fk_ContactType, "ContactType");
            contactModel.Gender = GetFromDictionary(masterNameContact.Entities[0].fk_Gender, "Gender");
            contactModel.Build = GetFromDictionary(masterNameContact.Entities[0].fk_Build, "Build");
            contactModel.ApproximateAge = GetFromDictionary(masterNameContact.Entities[0].fk_Age, "Age");
            contactModel.Demeanor = GetFromDictionary(masterNameContact.Entities[0].fk_Demeanor, "Demeanor");
            contactModel.HairColor = GetFromDictionary(masterNameContact.Entities[0].fk_HairColor, "HairColor");
            contactModel.RaceEthnicity = GetFromDictionary(masterNameContact.Entities[0].fk_Race, "C_Race");
            contactModel.EyeColor = GetFromDictionary(masterNameContact.Entities[0].fk_EyeColor, "EyeColor");

            return contactModel;
        }

        /// <summary>
        /// Returns Default for a null id or a missing cached row. Otherwise it pairs the row text
        /// with the id.
        /// </summary>
        private static AutoCompleteObject GetFromDictionary(int? dictionaryId, string dictionaryName)
        {
            if (dictionaryId.HasValue)
            {
                var dictionaryData = DI.Get<IDictionaryData>();
                var row = dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);
                if (row != null)
                {
                    return new AutoCompleteObject(row.Value, dictionaryId.Value, "");
                }
            }
            return AutoCompleteObject.Default;
        }
    }
}
