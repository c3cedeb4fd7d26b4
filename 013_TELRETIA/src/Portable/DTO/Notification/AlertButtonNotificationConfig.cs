/*
 * Settings for alert button notifications: a titled rule tied to groups with email and phone
 * recipients, stored under column "id" and serialized as "Id". It shares its recipient shape with
 * GuardTourAlertNotification but has no trigger conditions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRETIA.Dto;
using SQLite;

namespace TELRETIA.Portable.DTO.Notification
{
    [JsonObject(Title = "AlertButtonNotificationConfig")]
    public class AlertButtonNotificationConfig
    {
        [JsonIgnore]
        public const string TABLE_NAME = "AlertButtonNotificationConfig";

        [Column("id")]
        [JsonProperty("Id")]
        public int AlertButtonNotificationConfigId { get; set; }
        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Title { get; set; }
        public List<Group> Groups { get; set; }        
        public List<Recipient> EmailNotificationRecipients { get; set; }
        public List<Recipient> PhoneNumberNotificationRecipients { get; set; }
    }
}
