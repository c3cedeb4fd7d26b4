/*
 * Stores one address row for a contact, keyed in column "id" and carrying the contact's ContactId
 * through the Reference attribute. Every street, city, state and type-id field is optional.
 */
using System;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using ColumnAttribute = SQLite.ColumnAttribute;

namespace TELRETIA.Portable.DTO.Contact
{
    [JsonObject(Title = "ContactAddressTable")]
    public class ContactAddress : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ContactAddressTable";
        public ContactAddress()
        {
            // Stamped with local time when constructed; a stored value replaces it once the
            // properties are assigned after construction.
            RecordDate = DateTime.Now;
        }
        [Column("id")]
        public int ContactAddressId { get; set; }
        [Reference(typeof(Contact), nameof(Contact.ContactId))]
        public int ContactId { get; set; }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        public string StreetNumber { get; set; }
        public string StreetName { get; set; }
        public int? StreetTypeId { get; set; }
        public int? DirectionId { get; set; }
        public string Apartment { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public int? AddressTypeId { get; set; }
    }
}
