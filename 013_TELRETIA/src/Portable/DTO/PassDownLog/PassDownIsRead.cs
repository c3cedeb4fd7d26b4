/*
 * Records whether a user has read a pass-down entry, with the read date. The entry is reached
 * through nullable references to a report or a daily event.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.Report;
using SQLite;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Portable.DTO.PassDownLog
{
    [JsonObject(Title = "PassDownIsReadTable"), ExcludeFromCodeCoverage]
    public class PassDownIsRead : DtoBase
    {
        [JsonIgnore]
        public const string TABLE_NAME = "PassDownIsReadTable";

        /// <summary>
        /// Id always returns ReferenceId, and the setter discards its value, so assigning Id, for
        /// example from stored or JSON data, changes nothing.
        /// </summary>
        [Column("id")]
        public Guid Id
        {
            get { return ReferenceId; }
            set { }
        }

        public int fk_User { get; set; }

        [Reference(typeof(Report.Report), nameof(Report.Report.ReportId))]
        public Guid? fk_Report { get; set; }

        [Reference(typeof(DailyEvent.DailyEvent), nameof(DailyEvent.DailyEvent.DailyEventId))]
        public int? fk_UserDailyEvent { get; set; }

        public bool IsRead { get; set; }

        public DateTime ReadDate { get; set; }
    }
}
