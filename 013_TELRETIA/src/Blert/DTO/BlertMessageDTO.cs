/*
 * Carries one message record to mobile clients as a plain JSON-friendly object. Receipt time is
 * kept in local and UTC form side by side, and the constructor stamps Version as 1.
 */
using System;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class BlertMessageDTO : IVersionedDto
    {
        public int ID { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime ReceivedTimeUTC { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public int MobileAlertID { get; set; }
        public string FileName { get; set; }
        public string DigitalMediaParentID { get; set; }
        public int DigitalMediaItemType { get; set; }
        public bool WasSentByMobileUser { get; set; }
        public string IDNumber { get; set; }
        /// <summary>
        /// The setter is protected, so only this class or a subclass can change the version after
        /// construction.
        /// </summary>
        public int Version { get; protected set; }

        public BlertMessageDTO()
        {
            Version = 1;
        }
    }
}
