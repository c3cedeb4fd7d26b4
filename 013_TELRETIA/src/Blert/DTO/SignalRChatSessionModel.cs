/*
 * Describes a chat session by ID, session id, name and record dates. The constructor fixes Version
 * at 1.
 */
using System;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Blert.DTO
{
    public class SignalRChatSessionModel : IVersionedDto
    {
        public SignalRChatSessionModel()
        {
            Version = 1;
        }

        /// <summary>
        /// The ID is nullable and stays null until a caller assigns one.
        /// </summary>
        public Nullable<int> ID { get; set; }

        public DateTime RecordDate { get; set; }
        public DateTime RecordDateUTC { get; set; }
        public string SessionID { get; set; }
        public string SessionName { get; set; }

        public int Version
        {
            get;
            protected set;
        }
    }
}
