/*
 * Bluetooth beacon ranging. Start and stop take the same region arguments: the UUID may be null
 * and major and minor default to 0. Beacons in range come back as an observable collection.
 */
using System;
using System.Collections.ObjectModel;

using Common.Mobile.Core.Models;

namespace Common.Mobile.Core.Interfaces
{
	public interface IBluetoothBeacon
	{
		bool BluetoothEnabled { get; }
		ObservableCollection<MobileBeacon> GetBeaconsInRangeList();

		void StartRangingRegion(Guid? beaconProximityUuid, int beaconMajor = 0, int beaconMinor = 0, string friendlyRegionName = "");

		void StopRangingRegion(Guid? beaconProximityUuid, int beaconMajor = 0, int beaconMinor = 0, string friendlyRegionName = "");
	}
}
