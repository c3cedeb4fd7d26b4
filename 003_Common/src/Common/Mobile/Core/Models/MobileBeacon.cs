/*
 * A concrete beacon. The UUID, major and minor have private setters and are fixed by the
 * constructor, while BeaconProximity has a public setter and can change after creation.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Common.Mobile.Core.Interfaces;

namespace Common.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class MobileBeacon : IBeacon
	{
		public EnumBeaconProximity BeaconProximity { get; set; }

		public int Major { get; private set; }

		public int Minor { get; private set; }

		public Guid ProximityUuid { get; private set; }

		/// <summary>
		/// Computed again from ProximityUuid on every read.
		/// </summary>
		public string ProximityUuidString => ProximityUuid.ToString();

		public MobileBeacon(Guid proximityId, int major, int minor, EnumBeaconProximity proximity)
		{
			ProximityUuid = proximityId;
			Major = major;
			Minor = minor;
			BeaconProximity = proximity;
		}

		/// <summary>
		/// Lists the identity fields only and leaves proximity out.
		/// </summary>
		public override string ToString()
		{
			return $"[{nameof(MobileBeacon)}: Major={Major}, Minor={Minor}, ProximityUUID={ProximityUuid}";
		}
	}
}
