/*
 * Links one dynamic form answer to a patrol checkpoint. The patrol and checkpoint ids reference
 * GuardTourPatrolCheckpoint, DynamicFormDataId references DynamicFormData, and the field and
 * location form ids are plain integers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.DynamicForms;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourPatrolDynamicFormData")]
    public class GuardTourPatrolDynamicFormData : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourPatrolDynamicFormData";

        [Column("id")]
        public int GuardTourPatrolDynamicFormDataId { get; set; }

        /// <summary>
        /// The patrol id is referenced through GuardTourPatrolCheckpoint rather than through
        /// GuardTourPatrol directly.
        /// </summary>
        [Reference(typeof(GuardTourPatrolCheckpoint), nameof(GuardTourPatrolCheckpoint.GuardTourPatrolId))]
        public int GuardTourPatrolId { get; set; }

        [Reference(typeof(GuardTourPatrolCheckpoint), nameof(GuardTourPatrolCheckpoint.GuardTourPatrolCheckpointId))]
        public int GuardTourPatrolCheckpointId { get; set; }
        public int DynamicFormFieldId { get; set; }
        public int LocationDynamicFormId { get; set; }

        [Reference(typeof(DynamicFormData), nameof(DynamicFormData.DynamicFormDataId))]
        public int DynamicFormDataId { get; set; }
    }
}
