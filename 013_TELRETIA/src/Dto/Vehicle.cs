/*
 * Vehicle record tied to a report. Its scalar fields hold plate, VIN, make, colour, insurance and
 * permit data, while the owner, citations, master vehicle, tow information and permit list are
 * marked Ignore and are not stored as columns.
 */
using System.Collections.Generic;
using SQLite;
using System.ComponentModel.DataAnnotations;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class Vehicle : IServiceDto
	{
		/// <summary>
		/// The constructor creates the three ignored lists as empty, so callers can add to them at
		/// once. The owner and MasterVehicle still start null.
		/// </summary>
		public Vehicle()
		{
			citations = new List<Citation>();
            VehicleTowInformation = new List<VehicleTowInformation>();
            PermitNumbers = new List<string>();
		}
		public bool? IsInactive { get; set; }
		public string RecordDate { get; set; }
		public int? Recorder { get; set; }
		public int? Id { get; set; }
		public string ReportId { get; set; }
		public int? PlateTypeId { get; set; }
		public string Plate { get; set; }
		public string PlateExpiration { get; set; }
		public string Vin { get; set; }
		public int? VehicleYear { get; set; }
		public int? VehicleStyleId { get; set; }
		public int? VehicleMakeId { get; set; }
		public int? VehicleColorId { get; set; }
		public string Model { get; set; }
		public bool? IsVehicleTowed { get; set; }
		public string Note { get; set; }
		public int? EntityId { get; set; }
		/// <summary>
		/// MasterVehicleId is a stored column, while the MasterVehicle object further down is
		/// ignored and must be filled separately.
		/// </summary>
		public int? MasterVehicleId { get; set; }
		public string Damage { get; set; }
		public bool? IsDamaged { get; set; }
		public string InsuranceCompany { get; set; }
		public string InsurancePolicyNumber { get; set; }
		public string ExpiryDate { get; set; }
		/// <summary>
		/// PermitNumber is a single stored string, while PermitNumbers is an ignored list, so
		/// sqlite-net persists only the single value.
		/// </summary>
		public string PermitNumber { get; set; }
	    [Ignore]
        public List<string> PermitNumbers { get; set; }
		public string PlateState { get; set; }
		public bool? IsPrintInCitation { get; set; }
		/// <summary>
		/// Ignore applies to each of these properties one at a time, so GroupId and thumbnail
		/// between them remain columns.
		/// </summary>
		[Ignore]
		public Entity owner { get; set; }
		public int? GroupId { get; set; }
		public string thumbnail { get; set; }
		[Ignore]
		public List<Citation> citations { get; set; }
		/// <summary>
		/// MasterVehicle is virtual, so a subclass can override it, and it is excluded from the
		/// table.
		/// </summary>
		[Ignore]
		public virtual MasterVehicle MasterVehicle { get; set; }
		[Ignore]
		public List<VehicleTowInformation> VehicleTowInformation { get; set; }
	}
}
