/*
 * Turns a contact phone model into either the entity phone carried inside a citation contact or a
 * standalone contact phone record. Both reduce the phone-type pick list to a nullable id.
 */
using Common.Mobile.Forms.Extensions;
using TELRETIA.Portable.DTO.Contact;

namespace TalroNor.Mobile.Forms.Models
{
    public static class ContactPhoneModelExtensions
    {
        /// <summary>
        /// PhoneType is dereferenced directly, so it must not be null. Its text and its id are both
        /// sent only when the id is above 0; otherwise both are null.
        /// </summary>
        public static TELRETIA.Dto.EntityPhone ToEntityPhoneDto(this ContactPhoneModel model)
        {
            return new TELRETIA.Dto.EntityPhone
            {
                Id = model.Id,
                SqliteId = model.SqliteId,
                ParentSqliteId = model.ParentSqliteId,
                EntityId = model.EntityId,
                PhoneType = model.PhoneType.AutoCompleteObjectId > 0 ? model.PhoneType.AutoCompleteObjectText : null,
                PhoneNumber = model.PhoneNumber,
                Extension = model.Extension,
                Recorder = model.Recorder,
                RecordDate = model.RecordDateString,
                PhoneTypeId = model.PhoneType.AutoCompleteObjectId > 0 ? (int?)model.PhoneType.AutoCompleteObjectId : null
            };
        }

        /// <summary>
        /// Here a null PhoneType simply yields a null id. EntityId and Recorder must have values,
        /// or .Value throws InvalidOperationException.
        /// </summary>
        public static ContactPhone ToContactPhoneDto(this ContactPhoneModel model)
        {
            return new ContactPhone
            {
                ContactPhoneId = model.Id,
                ContactId = model.EntityId.Value,
                IsInactive = model.IsInactive,
                PhoneTypeId = model.PhoneType?.AutoCompleteObjectId > 0 ? (int?)model.PhoneType.AutoCompleteObjectId : null,
                PhoneNumber = model.PhoneNumber,
                Extension = model.Extension,
                ReferenceId = model.ReferenceId,
                Recorder = model.Recorder.Value,
                RecordDate = model.RecordDate
            };
        }
    }
}
