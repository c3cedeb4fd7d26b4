using TELRETIA.Blert.Enum;
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from web clients.
    /// </summary>
    public class BlertProfileData : IVersionedDto
    {
        /// <summary>
        /// Reporter profile summary; Version starts at 1.
        /// </summary>
        public string PictureGuid { get; set; }
        public string ProfileFullName { get; set; }
        public string IDNumber { get; set; }
        public BlertProfileType ProfileType { get; set; }
        public int Version { get; protected set; }
        public string Message { get; set; }

        public BlertProfileData()
        {
            Version = 1;
        }
    }
}
