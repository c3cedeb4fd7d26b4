/*
 * Carries a group, an optional backup officer payload and an optional Id.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class DailyEventBackupOfficerRequest : IServiceDto
    {
        public int? GroupId { get; set; }
        public DailyEventBackupOfficer Officer { get; set; }
        public int? Id { get; set; }
    }
}
