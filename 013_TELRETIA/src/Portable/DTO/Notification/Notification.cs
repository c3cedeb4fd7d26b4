/*
 * Base record for notifications, keyed by NotificationId in column "id", with a type, officer
 * name, recorder and record date.
 */
using Newtonsoft.Json;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO.Sync;
using SQLite;
using System;

namespace TELRETIA.Portable.DTO.Notification
{
    public class Notification
    {
        [Column("id")]
        [JsonProperty("NotificationId")]
        public int NotificationId { get; set; }
        /// <summary>
        /// Fully qualified because this namespace declares its own NotificationType class.
        /// </summary>
        public TELRETIA.Common.Enums.NotificationType NotificationType { get; set; }
        public string Officer { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
    }
}
