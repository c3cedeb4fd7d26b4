/*
 * Records one backup officer on a daily event, keyed in column "id". DailyEventId is nullable and
 * references DailyEvent.DailyEventId, and the optional start and end times are kept apart from the
 * parent event's own times.
 */
using System;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using SQLite;

namespace TELRETIA.Portable.DTO.DailyEvent
{
    [JsonObject(Title = "BackupOfficerTable")]
    public class BackupOfficer : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "BackupOfficerTable";

        [Column("id")]
        public int BackupOfficerId { get; set; }
        [Reference(typeof(DailyEvent), nameof(DailyEvent.DailyEventId))]
        public int? DailyEventId { get; set; }
        public int? OfficerId { get; set; }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        [DateTimeLocal]
        public DateTime? EventStart { get; set; }
        [DateTimeLocal]
        public DateTime? EventEnd { get; set; }
        public bool? AddBackupOfficer { get; set; }
    }
}
