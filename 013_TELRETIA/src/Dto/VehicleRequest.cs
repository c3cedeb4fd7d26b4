/*
 * Service request for vehicle data. It carries one Vehicle record plus optional plate, permit or
 * VIN search text, barcode, report, group, id, thumbnail size, range and paging values.
 */
using CoreDto = TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class VehicleRequest : IServiceDto
	{
		public int? StartRange { get; set; }
		public int? EndRange { get; set; }
		public Vehicle Vehicle { get; set; }
		public int? userId { get; set; }
		public string plateOrPermitNumber { get; set; }
		public string plate { get; set; }
		public string permitNumber { get; set; }
		public string plateOrVIN { get; set; }
		/// <summary>
		/// Thumbnail height and width are separate nullable ints, so either can be left unset.
		/// </summary>
		public int? thumbnailHeight { get; set; }
		public int? thumbnailWidth { get; set; }
		public string BarCode { get; set; }
		public string reportId { get; set; }
		public int? GroupId { get; set; }
		public int? Id { get; set; }
		public int? MaxRecordLimit { get; set; }
		/// <summary>
		/// Page is a plain int and defaults to 0 when not set, unlike the nullable filters around
		/// it.
		/// </summary>
		public int Page { get; set; }
		/// <summary>
		/// Nullable flag, so it can be true, false or left unset.
		/// </summary>
		public bool? IsSearchNullMasterVehicleId { get; set; }
	}
}
