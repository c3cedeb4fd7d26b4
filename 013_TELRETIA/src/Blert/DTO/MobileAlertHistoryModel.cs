/*
 * Pairs a mobile alert with its organization; the constructor sets Version to 1 and leaves Org and
 * Alert null.
 */
using System;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Blert.DTO
{
    public class MobileAlertHistoryModel : IVersionedDto
    {
        public MobileAlertHistoryModel()
        {
            Version = 1;
        }

        public OrganizationModel Org { get; set; }
        public MobileAlertModel Alert { get; set; }
        public int Version { get; protected set; }
    }
}
