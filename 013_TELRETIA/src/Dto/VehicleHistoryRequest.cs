/*
 * Filters for a vehicle history query, by vehicle, master vehicle, user or group.
 */
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class VehicleHistoryRequest
	{
		public int? GroupId { get; set; }
        public int? vehicleId { get; set; }
        public int? masterVehicleId { get; set; }
		public int? userId { get; set; }
	}
}
