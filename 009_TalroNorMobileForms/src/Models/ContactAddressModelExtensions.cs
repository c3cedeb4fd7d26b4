/*
 * Turns an edited contact address into one of two transfer records: the entity address carried
 * inside a citation contact, or a standalone contact address. Both copy the street, city, state,
 * country and zip fields straight across. Both reduce the three pick lists (address type, street
 * direction and street type) to nullable ids. The contact mapping in this folder collects the
 * entity form for both kept and deleted addresses.
 */
using System.Linq;
using Common.Mobile.Forms.Extensions;
using TELRETIA.Portable.DTO.Contact;

namespace TalroNor.Mobile.Forms.Models
{
    public static class ContactAddressModelExtensions
    {
        /// <summary>
        /// HasChanged is set on every address that passes through here. IsInactive is not set, so
        /// the contact mapping sets it afterwards for deleted addresses. The date goes across as
        /// the model's string form.
        /// </summary>
        public static TELRETIA.Dto.EntityAddress ToEntityAddressDto(this ContactAddressModel model)
        {
            return new TELRETIA.Dto.EntityAddress
            {
                HasChanged = true,
                EntityAddressId = model.Id,
                SqliteId = model.SqliteId,
                ParentSqliteId = model.ParentSqliteId,
                EntityId = model.EntityId,
                StreetNumber = model.StreetNumber,
                Apartment = model.Apartment,
                StreetName = model.StreetName,
                City = model.City,
                State = model.State,
                Country = model.Country,
                Zip = model.Zip,
                RecordDate = model.RecordDateString,
                Recorder = model.Recorder,
                PrintOnReport = model.PrintOnReport,
                AddressTypeId = model.AddressType.AutoCompleteObjectId > 0 ? (int?)model.AddressType.AutoCompleteObjectId : null,
                DirectionId = model.StreetDirection.AutoCompleteObjectId > 0 ? (int?)model.StreetDirection.AutoCompleteObjectId : null,
                StreetTypeId = model.StreetType.AutoCompleteObjectId > 0 ? (int?)model.StreetType.AutoCompleteObjectId : null
            };
        }

        /// <summary>
        /// EntityId and Recorder must hold values, since .Value on an empty nullable throws
        /// InvalidOperationException. A pick-list id of 0 or below becomes null, so an AddressType
        /// id of 3 is sent as 3 and an unset id of 0 is sent as null. Unlike the entity form, this
        /// one copies RecordDate itself, IsInactive and ReferenceId.
        /// </summary>
        public static ContactAddress ToContactAddressDto(this ContactAddressModel model)
        {
            return new ContactAddress
            {
                IsInactive = model.IsInactive,
                ContactAddressId = model.Id,
                ContactId = model.EntityId.Value,
                StreetNumber = model.StreetNumber,
                Apartment = model.Apartment,
                StreetName = model.StreetName,
                City = model.City,
                State = model.State,
                Country = model.Country,
                Zip = model.Zip,
                RecordDate = model.RecordDate,
                ReferenceId = model.ReferenceId,
                Recorder = model.Recorder.Value,
                AddressTypeId = model.AddressType.AutoCompleteObjectId > 0 ? (int?)model.AddressType.AutoCompleteObjectId : null,
                DirectionId = model.StreetDirection.AutoCompleteObjectId > 0 ? (int?)model.StreetDirection.AutoCompleteObjectId : null,
                StreetTypeId = model.StreetType.AutoCompleteObjectId > 0 ? (int?)model.StreetType.AutoCompleteObjectId : null
            };
        }
    }
}
