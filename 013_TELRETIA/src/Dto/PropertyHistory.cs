/*
 * One row of a property's history across reports: which report, when, where, the incident type and
 * the property's description and type.
 */
using System;
namespace TELRETIA.Dto
{
	public class PropertyHistory
	{
		/// <summary>
		/// ReportId is a string here, unlike the Guid used in Property.
		/// </summary>
		public string ReportId { get; set; }
		public DateTime ReportDate { get; set; }
		public string ReferenceNumber { get; set; }
		public string Location { get; set; }
		public string IncidentType { get; set; }
		public int ReportTypeId { get; set; }
		public string PropertyDescription { get; set; }
		public string PropertyType { get; set; }
	}
}
