/*
 * Carries a message composed on the web side, with its severity, a send time in local and UTC
 * form, a message type and a GUID string. An instance built with the parameterless constructor
 * starts as a Standard message at version 1.
 */
using System;
using TELRETIA.Blert.Enum;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from web clients.
    /// </summary>
    public class BlertMessageModel : IVersionedDto
    {
        public BlertMessageModel()
        {
            MessageType = MessageType.Standard;
            Version = 1;
        }

        public string Name { get; set; }
        public string Message { get; set; }
        public BlertUserSeverityLevel MessageSeverity { get; set; }
        public DateTime SendTime { get; set; }
        public DateTime SendTimeUTC { get; set; }
        /// <summary>
        /// The property has the same name as its enum type; C# lets the constructor's
        /// MessageType.Standard resolve to the enum member even so.
        /// </summary>
        public MessageType MessageType { get; set; }
        public string GUID { get; set; }
        public int Version { get; protected set; }
        public int Id { get; set; }
        public string IDNumber { get; set; }
    }
}
