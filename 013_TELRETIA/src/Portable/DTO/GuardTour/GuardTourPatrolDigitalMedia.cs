/*
 * A media item attached to a whole patrol. It builds on DigitalMediaBase, and its ParentId refers
 * to GuardTourPatrol.GuardTourPatrolId.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourPatrolDigitalMediaTable")]
    public class GuardTourPatrolDigitalMedia : DigitalMediaBase
    {
        public GuardTourPatrolDigitalMedia()
        {
            // Tags each new instance with the guard tour ad hoc image item type.
            ItemTypeId = (int)ItemType.GuardTourAdHocImage;
        }

        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolDigitalMediaTable";

        [Reference(typeof(GuardTourPatrol), nameof(GuardTourPatrol.GuardTourPatrolId))]
        public override string ParentId { get; set; }

        public override DigitalMediaBase Clone()
        {
            return Clone(new GuardTourPatrolDigitalMedia());
        }
    }
}
