/*
 * Request carrying one quick note plus optional group and id filters.
 */
using TELRETIA.Dto.Interface;
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class QuickNoteRequest : IServiceDto
	{
		public QuickNote Note { get; set; }
		public int? GroupId { get; set; }
		public int? Id { get; set; }
    }
}
