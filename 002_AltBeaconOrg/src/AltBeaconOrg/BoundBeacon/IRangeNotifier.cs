using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// Told, about once per scan cycle, of all the beacons seen in a ranged region.
	/// </summary>
	[Register ("org/altbeacon/beacon/RangeNotifier")]
	public partial interface IRangeNotifier : IJavaObject, IJavaPeerable
	{
		[Register ("didRangeBeaconsInRegion", "(Ljava/util/Collection;Lorg/altbeacon/beacon/Region;)V", "GetDidRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_Handler")]
		void DidRangeBeaconsInRegion (ICollection<global::AltBeaconOrg.BoundBeacon.Beacon> beacons, global::AltBeaconOrg.BoundBeacon.Region region);
	}
}
