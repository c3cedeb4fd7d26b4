using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;

namespace TELRETIA.Portable.DTO.GuardTour
{
    /// <summary>
    /// Media attached to a whole patrol.
    /// </summary>
    [JsonObject(Title = "GuardTourPatrolDigitalMediaTable")]
    public class GuardTourPatrolDigitalMedia : DigitalMediaBase
    {
        public GuardTourPatrolDigitalMedia()
        {
            // Fixed item type code for patrol media, different from checkpoint media.
            ItemTypeId = 156;
        }

        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolDigitalMediaTable";

        /// <summary>
        /// Parent patrol id as a string.
        /// </summary>
        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourPatrolId))]
        public override string ParentId { get; set; }

        /// <summary>
        /// New instance of this subclass keeps the type and item type code in the copy.
        /// </summary>
        public override DigitalMediaBase Clone()
        {
            return Clone(new GuardTourPatrolDigitalMedia());
        }
    }
}
