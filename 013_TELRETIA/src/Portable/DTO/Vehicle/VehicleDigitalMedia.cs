/*
 * A media item attached to a vehicle, stored in VehicleDigitalMediaTable and built on
 * DigitalMediaBase.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using SQLite;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.Vehicle
{
    [JsonObject(Title = "VehicleDigitalMediaTable")]
    public class VehicleDigitalMedia : DigitalMediaBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "VehicleDigitalMediaTable";

        /// <summary>
        /// Overridden to add the Reference to Vehicle.VehicleId, while the property stays a string.
        /// </summary>
        [Reference(typeof(Vehicle), nameof(Vehicle.VehicleId))]
        public override string ParentId { get; set; }

        /// <summary>
        /// Sets ItemTypeId to ItemType.Vehicle on construction.
        /// </summary>
        public VehicleDigitalMedia()
        {
            ItemTypeId = (int)ItemType.Vehicle;
        }

        /// <summary>
        /// Passes a new VehicleDigitalMedia to the base Clone(target) overload.
        /// </summary>
        public override DigitalMediaBase Clone()
        {
            return Clone(new VehicleDigitalMedia());
        }
    }
}
