/*
 * Links one user to one guard tour schedule by UserId and GuardTourScheduleId and is keyed in
 * column "id". Each row holds a single UserId, so every assigned officer needs its own row.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.Sync;
using SQLite;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourScheduleOfficerTable")]
    public class GuardTourScheduleOfficer : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourScheduleOfficerTable";

        [Column("id")]
        public int GuardTourScheduleOfficerId { get; set; }
        public int UserId { get; set; }
        
        public int GuardTourScheduleId { get; set; }
    }
}
