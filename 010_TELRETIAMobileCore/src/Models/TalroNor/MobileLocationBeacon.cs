/*
 * Location beacon mapped to the SQLite table MobileLocationBeacon, which can be built from a plain
 * LocationBeacon.
 */
using TELRETIA.Portable.DTO.GuardTour;
using System.Diagnostics.CodeAnalysis;
using SQLite;

namespace TELRETIA.Mobile.Core.Models.TalroNor
{
	[ExcludeFromCodeCoverage]
	[Table("MobileLocationBeacon")]
	public class MobileLocationBeacon : LocationBeacon
	{
		/// <summary>
		/// A parameterless constructor, so the type can be created without a source beacon.
		/// </summary>
		public MobileLocationBeacon()
		{
		}

		/// <summary>
		/// Copies eight fields from the given beacon one at a time; any other fields keep their
		/// defaults, and a null argument throws.
		/// </summary>
		public MobileLocationBeacon(LocationBeacon baseLocationBeacon)
		{
			LocationBeaconId = baseLocationBeacon.LocationBeaconId;
			LocationId = baseLocationBeacon.LocationId;
			Name = baseLocationBeacon.Name;
			ProximityUid = baseLocationBeacon.ProximityUid;
			Major = baseLocationBeacon.Major;
			Minor = baseLocationBeacon.Minor;
			Distance = baseLocationBeacon.Distance;
			IsInactive = baseLocationBeacon.IsInactive;
		}
	}
}
