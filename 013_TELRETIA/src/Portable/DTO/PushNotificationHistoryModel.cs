/*
 * Records one push notification sent to a device: title, body, sender, page to load, optional
 * alert id, message GUID, application and notification type, local and UTC record times, and
 * whether it was retrieved. It implements IVersionedDto.
 */
using System;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.Blert.Enum;

namespace TELRETIA.Portable.DTO
{
    public class PushNotificationHistoryModel : IVersionedDto
    {
        /// <summary>
        /// Every new instance starts at Version 1; this is the only place in the class that assigns
        /// it.
        /// </summary>
        public PushNotificationHistoryModel()
        {
            Version = 1;
        }
        public int pk_PushNotifcationHistory { get; set; }
        public DateTime RecordDate { get; set; }
        public DateTime RecordDateUTC { get; set; }
        public User SentByUser { get; set; }
        public bool IsRetrieved { get; set; }
        public string Body { get; set; }
        public string Title { get; set; }
        public string PageToLoad { get; set; }
        public int? AlertId { get; set; }
        public string fk_DeviceId { get; set; }
        public Guid MessageGUID { get; set; }
        public int fk_ApplicationType { get; set; }
        public PushNotificationType fk_PushNotificationType { get; set; }

        /// <summary>
        /// The protected setter stops outside code from assigning Version, so only this class or a
        /// subclass can change it.
        /// </summary>
        public int Version { get; protected set; }
    }

}
