/*
 * Maps a contact between three shapes: the form's contact model, the citation contact record that
 * also carries addresses, phones, cautions and trespasses, and a flat contact record without child
 * lists. ToCitationContact and ToContactModel run in opposite directions and use the address and
 * phone extensions in this folder for each child item, while ToContactDto runs one way only. Pick
 * lists leave as a nullable id plus their text and come back through ToAutoCompleteObject. A null
 * input gives null in all three conversions.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Forms.Extensions;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO.Contact;
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    public static class ContactModelExtensions
    {
        /// <summary>
        /// Builds the record sent with a citation. Scalar fields are copied, each pick list becomes
        /// an id plus its text, and the child lists are then attached or rebuilt below.
        /// </summary>
        public static CitationContact ToCitationContact(this ContactModel contact)
        {
            if (contact == null)
            {
                return null;
            }

            var citationContact = new CitationContact
            {
                IsMinor = contact.IsMinor,
                CitationId = contact.ReportId,
                ContactTypeId = contact.ContactType.ToNullableAutoCompleteObjectId(-1),
                ContactType = contact.ContactType.ToNullableAutoCompleteObjectText(),
                DateOfBirth = contact.DateOfBirth,
                digitalMedia = contact.DigitalMedia,
                DigitalMediaHasBeenChanged = contact.DigitalMediaHasBeenChanged,
                Email = contact.Email,
                EntityId = contact.EntityId,
                FieldDefGroupId = contact.GroupId,
                FirstName = contact.FirstName,
                IsInactive = contact.IsInactive,
                LastName = contact.LastName,
                MasterNameId = contact.MasterNameId,
                MiddleName = contact.MiddleName,
                ODBCContactId = contact.ODBCContactId,
                RecordDate = contact.RecordDate,
                SqliteId = contact.SqliteId,
                DriversLicenseNumber = contact.DriversLicense,
                DriversLicenseState = contact.DriversLicenseState,
                SSNumber = contact.SSN,
                Gender = contact.Gender.ToNullableAutoCompleteObjectText(),
                GenderId = contact.Gender.ToNullableAutoCompleteObjectId(),
                RaceEthnicity = contact.RaceEthnicity.ToNullableAutoCompleteObjectText(),
                RaceEthnicityId = contact.RaceEthnicity.ToNullableAutoCompleteObjectId(),
                HairColor = contact.HairColor.ToNullableAutoCompleteObjectText(),
                HairColorId = contact.HairColor.ToNullableAutoCompleteObjectId(),
                EyeColor = contact.EyeColor.ToNullableAutoCompleteObjectText(),
                EyeColorId = contact.EyeColor.ToNullableAutoCompleteObjectId(),
                ApproxAge = contact.ApproximateAge.ToNullableAutoCompleteObjectText(),
                ApproxAgeId = contact.ApproximateAge.ToNullableAutoCompleteObjectId(),
                Build = contact.Build.ToNullableAutoCompleteObjectText(),
                BuildId = contact.Build.ToNullableAutoCompleteObjectId(),
                Demeanor = contact.Demeanor.ToNullableAutoCompleteObjectText(),
                DemeanorId = contact.Demeanor.ToNullableAutoCompleteObjectId(),
                Height = contact.Height,
                Weight = contact.Weight,
                Clothing = contact.Clothing,
            };
            
            // The caution and trespass lists are shared by reference rather than copied, and only
            // when they are non-empty. A null or empty list leaves whatever value the new record
            // starts with.
            if (contact.MasterUseCautions?.Count > 0)
            {
                citationContact.MasterUseCautions = contact.MasterUseCautions;
            }
            
            if (contact.EntityUseCautions?.Count > 0)
            {
                citationContact.EntityUseCautions = contact.EntityUseCautions;
            }
            
            if (contact.Trespasses?.Count > 0)
            {
                citationContact.Trespasses = contact.Trespasses;
            }

            // A fresh list is always assigned, so the record never holds the model's own address
            // collection, and it carries an empty list even when the contact has no addresses.
            citationContact.Addresses = new List<TELRETIA.Dto.EntityAddress>();
            if (contact.Addresses?.Count > 0)
            {
                citationContact.Addresses.AddRange(contact.Addresses.Select(x => x.ToEntityAddressDto()).ToList());
            }
            
            // Deleted addresses are appended after the kept ones in the same list and marked
            // IsInactive. For example, two kept addresses and one deleted address give three
            // entries, and the third is inactive.
            if (contact.DeletedAddresses?.Count > 0)
            {
                citationContact.Addresses.AddRange(contact.DeletedAddresses.Select(x =>
                {
                    var dto = x.ToEntityAddressDto();
                    dto.IsInactive = true;
                    return dto;
                }).ToList());
            }

            citationContact.PhoneNumbers = new List<TELRETIA.Dto.EntityPhone>();
            // Unlike the address lists, PhoneNumbers and DeletedPhones are read without a null
            // check, so both must be non-null collections here.
            if (contact.PhoneNumbers.Count > 0)
            {
                citationContact.PhoneNumbers.AddRange(contact.PhoneNumbers.Select(x => x.ToEntityPhoneDto()).ToList());
            }

            // Deleted phones are appended after the kept ones with IsInactive set, in the same way
            // as deleted addresses.
            if (contact.DeletedPhones.Count > 0)
            {
                citationContact.PhoneNumbers.AddRange(contact.DeletedPhones.Select(x =>
                {
                    var dto = x.ToEntityPhoneDto();
                    dto.IsInactive = true;
                    return dto;
                }).ToList());
            }

            return citationContact;
        }

        /// <summary>
        /// The reverse of ToCitationContact, for a contact found by a search: null for null, and a
        /// pick-list field with no id gives the empty choice. Inactive addresses and phones are
        /// left out.
        /// </summary>
        public static ContactModel ToContactModel(this CitationContact contact)
        {
            if (contact == null)
            {
                return null;
            }

            // A null IsInactive becomes false and a null MasterNameId becomes 0. Each pick list is
            // rebuilt from its id and text by ToAutoCompleteObject.
            var contactModel = new ContactModel
            {
                SqliteId = contact.SqliteId,
                IsMinor = contact.IsMinor,
                ReportId = contact.CitationId,
                ContactType = ToAutoCompleteObject(contact.ContactTypeId, contact.ContactType),
                DateOfBirth = contact.DateOfBirth,
                DigitalMedia = contact.digitalMedia,
                DigitalMediaHasBeenChanged = contact.DigitalMediaHasBeenChanged,
                Email = contact.Email,
                EntityId = contact.EntityId,
                GroupId = contact.FieldDefGroupId,
                FirstName = contact.FirstName,
                MiddleName = contact.MiddleName,
                LastName = contact.LastName,
                IsInactive = contact.IsInactive ?? false,
                MasterNameId = contact.MasterNameId ?? 0,
                ODBCContactId = contact.ODBCContactId,
                RecordDate = contact.RecordDate,
                DriversLicense = contact.DriversLicenseNumber,
                DriversLicenseState = contact.DriversLicenseState,
                SSN = contact.SSNumber,
                Gender = ToAutoCompleteObject(contact.GenderId, contact.Gender),
                RaceEthnicity = ToAutoCompleteObject(contact.RaceEthnicityId, contact.RaceEthnicity),
                HairColor = ToAutoCompleteObject(contact.HairColorId, contact.HairColor),
                EyeColor = ToAutoCompleteObject(contact.EyeColorId, contact.EyeColor),
                ApproximateAge = ToAutoCompleteObject(contact.ApproxAgeId, contact.ApproxAge),
                Build = ToAutoCompleteObject(contact.BuildId, contact.Build),
                Demeanor = ToAutoCompleteObject(contact.DemeanorId, contact.Demeanor),
                Height = contact.Height,
                Weight = contact.Weight,
                Clothing = contact.Clothing
            };

            // As in ToCitationContact, these lists are taken by reference and only when they are
            // non-empty.
            if (contact.MasterUseCautions?.Count > 0)
            {
                contactModel.MasterUseCautions = contact.MasterUseCautions;
            }

            if (contact.EntityUseCautions?.Count > 0)
            {
                contactModel.EntityUseCautions = contact.EntityUseCautions;
            }

            if (contact.Trespasses?.Count > 0)
            {
                contactModel.Trespasses = contact.Trespasses;
            }

            // An item whose IsInactive is null passes the filter and is kept. A null or empty
            // address list skips the call, which leaves the collection the new model was created
            // with.
            if (contact.Addresses?.Count > 0)
            {
                contactModel.Addresses.ReplaceRange(contact.Addresses.Where(x => x.IsInactive != true).Select(x => x.ToContactAddressModel()).ToList());
            }

            // Phones follow the same rule as addresses: a null IsInactive counts as active, and
            // with no phones the model's collection is left as it was.
            if (contact.PhoneNumbers?.Count > 0)
            {
                contactModel.PhoneNumbers.ReplaceRange(contact.PhoneNumbers.Where(x => x.IsInactive != true).Select(x => x.ToContactPhoneModel()).ToList());
            }

            return contactModel;
        }

        /// <summary>
        /// Rebuilds a pick-list value from an id and its text. The comparison on a nullable id is
        /// false for null, so a null, 0 or negative id gives AutoCompleteObject.Default and the
        /// text is dropped. An id of 4 with the text "Blue" gives an object holding both.
        /// </summary>
        private static Common.Mobile.Forms.Controls.AutoCompleteObject ToAutoCompleteObject(int? id, string text)
        {
            return id > 0 ? new Common.Mobile.Forms.Controls.AutoCompleteObject(text, id.Value) : Common.Mobile.Forms.Controls.AutoCompleteObject.Default;
        }

        /// <summary>
        /// Produces the flat contact record, with an id for each pick list and no addresses,
        /// phones, cautions or trespasses.
        /// </summary>
        public static Contact ToContactDto(this ContactModel contactModel)
        {
            if (contactModel == null)
            {
                return null;
            }

            // ReportId must be a GUID string, because new Guid throws ArgumentNullException for
            // null and FormatException for any other unparsable text. The model's EntityId goes
            // out as ContactId, and EntityTypeId is always the fixed value below.
            var contact = new Contact
            {
                ReportId = new System.Guid(contactModel.ReportId),
                ReferenceId = contactModel.ReferenceId,
                ContactId = contactModel.EntityId,
                IsInactive = contactModel.IsInactive,
                RecordDate = contactModel.RecordDate,
                Recorder = contactModel.Recorder,
                MasterNameId = contactModel.MasterNameId,
                FirstName = contactModel.FirstName,
                MiddleName = contactModel.MiddleName,
                LastName = contactModel.LastName,
                ContactTypeId = contactModel.ContactType.ToNullableAutoCompleteObjectId(-1),
                EntityTypeId = 100,
                DateOfBirth = contactModel.DateOfBirth.ToShortDateString(),
                DriversLicenseNumber = contactModel.DriversLicense,
                DriversLicenseState = contactModel.DriversLicenseState,
                Email = contactModel.Email,
                SSNumber = contactModel.SSN,
                GenderId = contactModel.Gender.ToNullableAutoCompleteObjectId(),
                RaceId = contactModel.RaceEthnicity.ToNullableAutoCompleteObjectId(),
                HairColorId = contactModel.HairColor.ToNullableAutoCompleteObjectId(),
                EyeColorId = contactModel.EyeColor.ToNullableAutoCompleteObjectId(),
                AgeId = contactModel.ApproximateAge.ToNullableAutoCompleteObjectId(),
                BuildId = contactModel.Build.ToNullableAutoCompleteObjectId(),
                DemeanorId = contactModel.Demeanor.ToNullableAutoCompleteObjectId(),
                Height = contactModel.Height,
                Weight = contactModel.Weight,
                Clothing = contactModel.Clothing,
                IsCreatedOffline = contactModel.IsCreatedOffline
            };

            return contact;
        }
    }
}
