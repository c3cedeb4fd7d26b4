/*
 * Defines one row of the guard patrol status lookup. Its key is stored in column "id" and
 * serialized as "Id", and it carries audit fields for who recorded it and when.
 */
using System;
using SQLite;
using TELRETIA.Portable.DTO.Sync;
using Newtonsoft.Json;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardPatrolStatusTable")]
    public class GuardPatrolStatus
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardPatrolStatusTable";

        [Column("id")]
        [JsonProperty("Id")]
        public byte GuardPatrolStatusId { get; set; }
        public string Status { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
    }
}
