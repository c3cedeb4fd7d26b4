/*
 * A media item attached to a patrol checkpoint. It builds on DigitalMediaBase, and its ParentId
 * refers to GuardTourPatrolCheckpoint.GuardTourPatrolCheckpointId.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;
using TELRETIA.Common.Enums;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourPatrolCheckpointDigitalMediaTable")]
    public class GuardTourPatrolCheckpointDigitalMedia : DigitalMediaBase
    {
        public GuardTourPatrolCheckpointDigitalMedia()
        {
            // Tags each new instance with the checkpoint ad hoc image item type, so callers do not
            // set it themselves.
            ItemTypeId = (int)ItemType.GuardTourCheckpointAdHocImage;
        }

        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolCheckpointDigitalMediaTable";

        [Reference(typeof(GuardTourPatrolCheckpoint), nameof(GuardTourPatrolCheckpoint.GuardTourPatrolCheckpointId))]
        public override string ParentId { get; set; }

        public override DigitalMediaBase Clone()
        {
            return Clone(new GuardTourPatrolCheckpointDigitalMedia());
        }
    }
}
