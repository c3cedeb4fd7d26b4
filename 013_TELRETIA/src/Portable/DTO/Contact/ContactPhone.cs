/*
 * Stores one phone number row for a contact, keyed in column "id" and referencing
 * Contact.ContactId, with optional phone type, number and extension.
 */
using System;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using ColumnAttribute = SQLite.ColumnAttribute;

namespace TELRETIA.Portable.DTO.Contact
{
    [JsonObject(Title = "ContactPhoneTable")]
    public class ContactPhone : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ContactPhoneTable";

        /// <summary>
        /// RecordDate defaults to the local time at construction until a stored value overwrites
        /// it.
        /// </summary>
        public ContactPhone()
        {
            RecordDate = DateTime.Now;
        }

        [Column("id")]
        public int ContactPhoneId { get; set; }
        [Reference(typeof(Contact), nameof(Contact.ContactId))]
        public int ContactId { get; set; }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        public int? PhoneTypeId { get; set; }
        public string PhoneNumber { get; set; }
        public string Extension { get; set; }
    }
}
