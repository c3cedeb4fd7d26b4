/*
 * A beacon's identity (UUID, major and minor) and its proximity band.
 */
using System;

namespace Common.Mobile.Core.Interfaces
{
	public interface IBeacon
	{
		EnumBeaconProximity BeaconProximity { get; }
		int Major { get; }
		int Minor { get; }
		Guid ProximityUuid { get; }
	}
}
