/*
 * Two shapes for report reference numbers. ReportReference returns a reference number with its
 * report and job ids, and ReportReferenceRequest holds the report, group, report type and record
 * date sent with a request.
 */
using System;
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class ReportReference
	{
		public string ReportId { get; set; }
		public string ReferenceNumber { get; set; }
        public string JobID { get; set; }
	}

	public class ReportReferenceRequest
	{
		public string ReportId { get; set; }
		public int GroupId { get; set; }
		public int ReportType { get; set; }
        public DateTime RecordDate { get; set; }
	}
}
