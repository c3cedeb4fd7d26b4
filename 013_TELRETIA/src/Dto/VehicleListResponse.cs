using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
	/// <summary>
	/// The constructor does not create VehicleResponse, so it is null until it is filled.
	/// </summary>
	public class VehicleListResponse : IHasResponseStatus
	{
		public VehicleListResponse()
		{
			ResponseStatus = new ResponseStatus();
			ResponseStatus.Errors = new List<ResponseError>();
		}

		public List<Vehicle> VehicleResponse { get; set; }

		public ResponseStatus ResponseStatus { get; set; }
	}
}
