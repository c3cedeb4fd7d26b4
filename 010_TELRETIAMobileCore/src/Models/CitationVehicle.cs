using Newtonsoft.Json;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Interfaces;
using SQLite;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
	/// <summary>
	/// Local SQLite copy of a citation vehicle; through IMobileCache it links to its parent row via
	/// ParentSqliteId.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class CitationVehicle : Vehicle, IMobileCache
	{
		public int ParentSqliteId { get; set; }
		/// <summary>
		/// Local key assigned by SQLite on insert.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int SqliteId { get; set; }

		//Used to work with digital media
		public bool DigitalMediaHasBeenChanged { get; set; }
		//Used to work with plate type
		public string PlateType { get; set; }
		
		//Used to workd with plate data
		public string VehicleColor { get; set; }
		public string VehicleStyle { get; set; }
		public string VehicleMake { get; set; }
		public string PermitNumbersCache { get; set; }
		public int OwnerSqliteId { get; set; }

		public string digitalMedia { get; set; }

		public string Barcode { get; set; }
	}
}
