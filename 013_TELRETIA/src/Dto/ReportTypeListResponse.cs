/*
 * Response carrying a list of report types together with a status.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
	public class ReportTypeListResponse : IHasResponseStatus
	{
		public ReportTypeListResponse()
		{
			ResponseStatus = new ResponseStatus();
			ResponseStatus.Errors = new List<ResponseError>();
			// The type list starts empty rather than null, so it can be iterated over at once.
			reportTypeResponse = new List<ReportType>();
		}

		public List<ReportType> reportTypeResponse { get; set; }

		public ResponseStatus ResponseStatus { get; set; }
	}
}
