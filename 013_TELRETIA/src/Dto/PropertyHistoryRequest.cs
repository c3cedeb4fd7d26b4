/*
 * Filters for a property history query, each of them nullable.
 */
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class PropertyHistoryRequest
	{
		public int? GroupId { get; set; }
		public int? PropertyId { get; set; }
		public int? UserId { get; set; }
	}
}
