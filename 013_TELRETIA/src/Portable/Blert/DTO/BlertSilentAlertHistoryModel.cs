/*
 * Pairs a silent alert with its organization, in the same shape as the mobile alert history; the
 * constructor sets Version to 1 and leaves both references null.
 */
using System;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Portable.Blert.DTO
{
    public class BlertSilentAlertHistoryModel : IVersionedDto
    {
        public OrganizationModel Org { get; set; }
        public BlertSilentAlertModel Alert { get; set; }
        public int Version { get; protected set; }

        public BlertSilentAlertHistoryModel()
        {
            Version = 1;
        }
    }
}
