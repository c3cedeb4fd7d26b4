/*
 * Request carrying one report type plus optional group and id filters.
 */
using CoreDto = TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class ReportTypeRequest : IServiceDto
	{
		public int? GroupId { get; set; }
		public int? Id { get; set; }
		public ReportType reportType { get; set; }
	}
}
