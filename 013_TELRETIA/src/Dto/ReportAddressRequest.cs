/*
 * Request carrying one report address plus an optional Guid report id and an optional group.
 */
using TELRETIA.Dto.Interface;
using System;
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class ReportAddressRequest : IServiceDto
	{
		public ReportAddress ReportAddress { get; set; }

		public Guid? reportId { get; set; }
		public int? GroupId { get; set; }
	}
}
