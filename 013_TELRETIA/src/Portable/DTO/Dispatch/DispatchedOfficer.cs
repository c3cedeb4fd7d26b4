/*
 * Tracks one officer's assignment to a dispatch call, keyed in column "id". RecordDate is stamped
 * with local time at construction. The en-route, arrival and completion times stay null until set,
 * and IsActivelyDispatched is a separate flag beside them.
 */
using System;
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using SQLite;

namespace TELRETIA.Portable.DTO.Dispatch
{
    [JsonObject(Title = "DispatchedTable")]
    public class DispatchedOfficer : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "DispatchedTable";

        public DispatchedOfficer()
        {
            RecordDate = DateTime.Now;
        }

        [Column("id")]
        public int DispatchedOfficerId { get; set; }
        public int DispatchCallId { get; set; }
        public int UserId { get; set; }
        public int GroupId { get; set; }
        [DateTimeLocal]
        public DateTime RecordDate { get; set; }
        [DateTimeLocal]
        public DateTime? EnRouteTime { get; set; }
        [DateTimeLocal]
        public DateTime? ArrivalTime { get; set; }
        [DateTimeLocal]
        public DateTime? CompletedTime { get; set; }
        public bool IsActivelyDispatched { get; set; }
    }
}
