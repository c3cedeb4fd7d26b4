/*
 * Describes an alert rule for guard tours: a titled, typed rule tied to groups, with trigger
 * conditions and separate lists of email and phone recipients. It is serialized as a JSON object
 * titled like its table name, and its key is stored in column "id" and written to JSON as "Id".
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using TELRETIA.Dto;
using TELRETIA.Portable.Common.Enums;
using SQLite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRETIA.Portable.DTO.Notification;

namespace TELRETIA.Portable.DTO.GuardTour
{
    [JsonObject(Title = "GuardTourAlertNotification")]
    public class GuardTourAlertNotification
    {
        [JsonIgnore]
        public const string TABLE_NAME = "GuardTourAlertNotification";

        [Column("id")]
        [JsonProperty("Id")]
        public int GuardTourAlertNotificationId { get; set; }
        public string Title { get; set; }
        public GuardTourAlertNotificationType Type { get; set; }
        public int Recorder { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
        public List<Group> Groups { get; set; }
        /// <summary>
        /// Nullable, so a rule may have no minute offset after the scheduled time.
        /// </summary>
        public int? AfterScheduledMinutes { get; set; }
        /// <summary>
        /// The three Starting flags are independent booleans, and any combination may be set.
        /// </summary>
        public bool StartingScheduledOrUnscheduled { get; set; }
        public bool StartingPaused { get; set; }
        public bool StartingIncomplete { get; set; }
        public List<Recipient> EmailNotificationRecipients { get; set; }
        public List<Recipient> PhoneNumberNotificationRecipients { get; set; }
    }
}
