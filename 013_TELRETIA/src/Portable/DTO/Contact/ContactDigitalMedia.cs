/*
 * Attaches digital media to a contact. The constructor tags it as ItemType.Entity, ParentId holds
 * the contact key as a string, and Clone hands a fresh ContactDigitalMedia to the base Clone so
 * the copy keeps this type.
 */
using Newtonsoft.Json;
using TELRETIA.Common.Enums;
using Reference = Melberel.DataSync.Core.ReferenceAttribute;

namespace TELRETIA.Portable.DTO.Contact
{
    [JsonObject(Title = "ContactDigitalMediaTable")]
    public class ContactDigitalMedia : DigitalMediaBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "ContactDigitalMediaTable";

        public ContactDigitalMedia()
        {
            this.ItemTypeId = (int)ItemType.Entity;
        }

        [Reference(typeof(Contact), nameof(Contact.ContactId))]
        public override string ParentId { get; set; }

        public override DigitalMediaBase Clone()
        {
            return Clone(new ContactDigitalMedia());
        }
    }
}
