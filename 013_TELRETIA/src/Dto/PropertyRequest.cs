/*
 * Service request for property data. It carries one Property record plus optional user, barcode,
 * report, group, id, range and record-limit parameters.
 */
using CoreDto = TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class PropertyRequest : IServiceDto
	{

		public int? StartRange { get; set; }
		public int? EndRange { get; set; }
		public Property Property { get; set; }
		public int? userId { get; set; }
		public string BarCode { get; set; }
		public string reportId { get; set; }
		public int? GroupId { get; set; }
		public int? Id { get; set; }
		public int? MaxRecordLimit { get; set; }
		/// <summary>
		/// Page is a plain int, so it defaults to 0 when not set, unlike the nullable filters.
		/// </summary>
		public int Page { get; set; }

	}
}
