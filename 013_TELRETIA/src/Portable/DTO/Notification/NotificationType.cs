/*
 * Lookup entry for a notification type, holding a description, an inactive flag, audit fields and
 * the officer as a User.
 */
using System;
using Newtonsoft.Json;
using TELRETIA.Dto;

namespace TELRETIA.Portable.DTO.Notification
{
    public class NotificationType
    {
        public int pk_NotificationType { get; set; }
        public string Description { get; set; }
        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public User Officer { get; set; }
    }
}
