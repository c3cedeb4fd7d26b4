/*
 * Vehicle history rows and a list response for them. Each row links a report, date, plate,
 * reference number, location and incident type.
 */
using System;
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{

	public class VehicleHistory
	{
		public string ReportId { get; set; }
		public DateTime VehicleHistoryDate { get; set; }
		public string PlateNumber { get; set; }
		public string ReferenceNumber { get; set; }
		public string Location { get; set; }
		public string IncidentType { get; set; }
		public int ReportTypeId { get; set; }

	}

	/// <summary>
	/// This wrapper has no constructor, so both the list and ResponseStatus start null.
	/// </summary>
	public class VehicleHistoryListResponse
	{
		public List<VehicleHistory> vehicleHistoryResponse { get; set; }

		public ResponseStatus ResponseStatus { get; set; }
	}
}
