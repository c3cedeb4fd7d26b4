/*
 * Carries a group, a report type filter, an optional Id and an optional disposition payload.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class DispositionRequest : IServiceDto
	{
		public int? GroupId { get; set; }
		public Disposition Disposition { get; set; }
        public int? Id { get; set; }

		public int? ReportTypeId { get; set; }
	}
}
