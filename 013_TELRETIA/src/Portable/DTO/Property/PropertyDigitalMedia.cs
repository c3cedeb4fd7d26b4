/*
 * A media item attached to a property. Its ParentId references Property.PropertyId, and the
 * constructor sets its item type to Property.
 */
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.Property
{
    [JsonObject(Title = "PropertyDigitalMediaTable")]
    public class PropertyDigitalMedia : DigitalMediaBase
    {
        public PropertyDigitalMedia()
        {
            ItemTypeId = (int)ItemType.Property;
        }

        [JsonIgnore]
        public const string TABLE_NAME = "PropertyDigitalMediaTable";

        [Reference(typeof(Property), nameof(Property.PropertyId))]
        public override string ParentId { get; set; }

        public override DigitalMediaBase Clone()
        {
            return Clone(new PropertyDigitalMedia());
        }
    }
}
