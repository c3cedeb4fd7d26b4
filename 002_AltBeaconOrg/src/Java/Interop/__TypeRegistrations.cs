/*
 * Tells the Java interop runtime how to turn Java class names from eleven org/altbeacon packages
 * into managed Type objects. RegisterPackages hands over two parallel arrays, one of package names
 * and one of lookup delegates. Each delegate fills its own static table of
 * "java/name:Managed.Name" strings on its first call. It then passes that table and the requested
 * class name to Lookup, which asks TypeManager for the managed name and loads that type. A name
 * TypeManager does not match, or a managed name that cannot be loaded, yields null.
 */
using System;
using System.Linq;

namespace Java.Interop
{
	/// <summary>
	/// Holds only static state, one lazily filled mapping table per package, and is never
	/// instantiated here.
	/// </summary>
	internal class __TypeRegistrations {
		/// <summary>
		/// Both arrays hold eleven entries in the same package order, so a new package needs an
		/// entry at the same position in each.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[] {
						"org/altbeacon/beacon",
						"org/altbeacon/beacon/client",
						"org/altbeacon/beacon/distance",
						"org/altbeacon/beacon/logging",
						"org/altbeacon/beacon/powersave",
						"org/altbeacon/beacon/service",
						"org/altbeacon/beacon/service/scanner",
						"org/altbeacon/beacon/simulator",
						"org/altbeacon/beacon/startup",
						"org/altbeacon/beacon/utils",
						"org/altbeacon/bluetooth",
					},
					new global::System.Converter<string, global::System.Type>[] {
						lookup_org_altbeacon_beacon_package,
						lookup_org_altbeacon_beacon_client_package,
						lookup_org_altbeacon_beacon_distance_package,
						lookup_org_altbeacon_beacon_logging_package,
						lookup_org_altbeacon_beacon_powersave_package,
						lookup_org_altbeacon_beacon_service_package,
						lookup_org_altbeacon_beacon_service_scanner_package,
						lookup_org_altbeacon_beacon_simulator_package,
						lookup_org_altbeacon_beacon_startup_package,
						lookup_org_altbeacon_beacon_utils_package,
						lookup_org_altbeacon_bluetooth_package,
					});
		}

		/// <summary>
		/// Type.GetType resolves a name that is not assembly-qualified against the calling
		/// assembly. NoInlining keeps this method as its own frame, so that caller is this
		/// assembly.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			// A null mapping short-circuits to null. Otherwise Type.GetType returns null rather
			// than throwing when no such type exists. For example, "org/altbeacon/bluetooth/Pdu"
			// is paired with AltBeaconOrg.Bluetooth.Pdu in the bluetooth table.
			var p = TypeManager.LookupTypeMapping (mappings, javaType);
			return p == null ? null : global::System.Type.GetType (p);
		}

		/// <summary>
		/// Starts null and is assigned once by lookup_org_altbeacon_beacon_package; every later
		/// call reuses the same array.
		/// </summary>
		static string[] package_org_altbeacon_beacon_mappings;
		/// <summary>
		/// klass is a slash-separated JNI class name. Nested classes use $ on the Java side and /
		/// on the managed side, as in AltBeacon$Builder and AltBeacon/Builder.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_package (string klass)
		{
			// Built on first use rather than at type load. If two threads race here, each builds
			// an identical array and either one serves.
			if (package_org_altbeacon_beacon_mappings == null) {
				package_org_altbeacon_beacon_mappings = new string[] {
				"org/altbeacon/beacon/AltBeacon:AltBeaconOrg.BoundBeacon.AltBeacon",
				"org/altbeacon/beacon/AltBeacon$Builder:AltBeaconOrg.BoundBeacon.AltBeacon/Builder",
				"org/altbeacon/beacon/AltBeaconParser:AltBeaconOrg.BoundBeacon.AltBeaconParser",
				"org/altbeacon/beacon/Beacon:AltBeaconOrg.BoundBeacon.Beacon",
				"org/altbeacon/beacon/Beacon$Builder:AltBeaconOrg.BoundBeacon.Beacon/Builder",
				"org/altbeacon/beacon/BeaconLocalBroadcastProcessor:AltBeaconOrg.BoundBeacon.BeaconLocalBroadcastProcessor",
				"org/altbeacon/beacon/BeaconManager:AltBeaconOrg.BoundBeacon.BeaconManager",
				"org/altbeacon/beacon/BeaconManager$ServiceNotDeclaredException:AltBeaconOrg.BoundBeacon.BeaconManager/ServiceNotDeclaredException",
				"org/altbeacon/beacon/BeaconParser:AltBeaconOrg.BoundBeacon.BeaconParser",
				"org/altbeacon/beacon/BeaconParser$BeaconLayoutException:AltBeaconOrg.BoundBeacon.BeaconParser/BeaconLayoutException",
				"org/altbeacon/beacon/BeaconTransmitter:AltBeaconOrg.BoundBeacon.BeaconTransmitter",
				"org/altbeacon/beacon/BleNotAvailableException:AltBeaconOrg.BoundBeacon.BleNotAvailableException",
				"org/altbeacon/beacon/BuildConfig:AltBeaconOrg.BoundBeacon.BuildConfig",
				"org/altbeacon/beacon/Identifier:AltBeaconOrg.BoundBeacon.Identifier",
				"org/altbeacon/beacon/Region:AltBeaconOrg.BoundBeacon.Region",
			};
			}
			// Fifteen entries, all for classes directly in org/altbeacon/beacon; subpackages such
			// as client or service have their own tables.
			return Lookup (package_org_altbeacon_beacon_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_client_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_client_package (string klass)
		{
			// Two entries, both mapped into the AltBeaconOrg.BoundBeacon.Client namespace.
			if (package_org_altbeacon_beacon_client_mappings == null) {
				package_org_altbeacon_beacon_client_mappings = new string[] {
				"org/altbeacon/beacon/client/DataProviderException:AltBeaconOrg.BoundBeacon.Client.DataProviderException",
				"org/altbeacon/beacon/client/NullBeaconDataFactory:AltBeaconOrg.BoundBeacon.Client.NullBeaconDataFactory",
			};
			}
			return Lookup (package_org_altbeacon_beacon_client_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_distance_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_distance_package (string klass)
		{
			// Five entries for the distance-calculation classes, all in
			// AltBeaconOrg.BoundBeacon.Distance.
			if (package_org_altbeacon_beacon_distance_mappings == null) {
				package_org_altbeacon_beacon_distance_mappings = new string[] {
				"org/altbeacon/beacon/distance/AndroidModel:AltBeaconOrg.BoundBeacon.Distance.AndroidModel",
				"org/altbeacon/beacon/distance/CurveFittedDistanceCalculator:AltBeaconOrg.BoundBeacon.Distance.CurveFittedDistanceCalculator",
				"org/altbeacon/beacon/distance/DistanceConfigFetcher:AltBeaconOrg.BoundBeacon.Distance.DistanceConfigFetcher",
				"org/altbeacon/beacon/distance/ModelSpecificDistanceCalculator:AltBeaconOrg.BoundBeacon.Distance.ModelSpecificDistanceCalculator",
				"org/altbeacon/beacon/distance/ModelSpecificDistanceUpdater:AltBeaconOrg.BoundBeacon.Distance.ModelSpecificDistanceUpdater",
			};
			}
			return Lookup (package_org_altbeacon_beacon_distance_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_logging_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_logging_package (string klass)
		{
			// Two entries, Loggers and LogManager.
			if (package_org_altbeacon_beacon_logging_mappings == null) {
				package_org_altbeacon_beacon_logging_mappings = new string[] {
				"org/altbeacon/beacon/logging/Loggers:AltBeaconOrg.BoundBeacon.Logging.Loggers",
				"org/altbeacon/beacon/logging/LogManager:AltBeaconOrg.BoundBeacon.Logging.LogManager",
			};
			}
			return Lookup (package_org_altbeacon_beacon_logging_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_powersave_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_powersave_package (string klass)
		{
			// BackgroundPowerSaver is the only class listed for this package.
			if (package_org_altbeacon_beacon_powersave_mappings == null) {
				package_org_altbeacon_beacon_powersave_mappings = new string[] {
				"org/altbeacon/beacon/powersave/BackgroundPowerSaver:AltBeaconOrg.BoundBeacon.Powersave.BackgroundPowerSaver",
			};
			}
			return Lookup (package_org_altbeacon_beacon_powersave_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_service_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_service_package (string klass)
		{
			if (package_org_altbeacon_beacon_service_mappings == null) {
				// Twenty entries, including two nested types, BeaconService$BeaconBinder and
				// Stats$Sample. Classes under org/altbeacon/beacon/service/scanner are not listed
				// here. They belong to the separately registered scanner package and its own
				// table.
				package_org_altbeacon_beacon_service_mappings = new string[] {
				"org/altbeacon/beacon/service/ArmaRssiFilter:AltBeaconOrg.BoundBeacon.Service.ArmaRssiFilter",
				"org/altbeacon/beacon/service/BeaconService:AltBeaconOrg.BoundBeacon.Service.BeaconService",
				"org/altbeacon/beacon/service/BeaconService$BeaconBinder:AltBeaconOrg.BoundBeacon.Service.BeaconService/BeaconBinder",
				"org/altbeacon/beacon/service/Callback:AltBeaconOrg.BoundBeacon.Service.Callback",
				"org/altbeacon/beacon/service/DetectionTracker:AltBeaconOrg.BoundBeacon.Service.DetectionTracker",
				"org/altbeacon/beacon/service/ExtraDataBeaconTracker:AltBeaconOrg.BoundBeacon.Service.ExtraDataBeaconTracker",
				"org/altbeacon/beacon/service/MonitoringData:AltBeaconOrg.BoundBeacon.Service.MonitoringData",
				"org/altbeacon/beacon/service/MonitoringStatus:AltBeaconOrg.BoundBeacon.Service.MonitoringStatus",
				"org/altbeacon/beacon/service/RangedBeacon:AltBeaconOrg.BoundBeacon.Service.RangedBeacon",
				"org/altbeacon/beacon/service/RangeState:AltBeaconOrg.BoundBeacon.Service.RangeState",
				"org/altbeacon/beacon/service/RangingData:AltBeaconOrg.BoundBeacon.Service.RangingData",
				"org/altbeacon/beacon/service/RegionMonitoringState:AltBeaconOrg.BoundBeacon.Service.RegionMonitoringState",
				"org/altbeacon/beacon/service/RunningAverageRssiFilter:AltBeaconOrg.BoundBeacon.Service.RunningAverageRssiFilter",
				"org/altbeacon/beacon/service/ScanJob:AltBeaconOrg.BoundBeacon.Service.ScanJob",
				"org/altbeacon/beacon/service/ScanJobScheduler:AltBeaconOrg.BoundBeacon.Service.ScanJobScheduler",
				"org/altbeacon/beacon/service/ScanState:AltBeaconOrg.BoundBeacon.Service.ScanState",
				"org/altbeacon/beacon/service/SettingsData:AltBeaconOrg.BoundBeacon.Service.SettingsData",
				"org/altbeacon/beacon/service/StartRMData:AltBeaconOrg.BoundBeacon.Service.StartRMData",
				"org/altbeacon/beacon/service/Stats:AltBeaconOrg.BoundBeacon.Service.Stats",
				"org/altbeacon/beacon/service/Stats$Sample:AltBeaconOrg.BoundBeacon.Service.Stats/Sample",
			};
			}
			return Lookup (package_org_altbeacon_beacon_service_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_service_scanner_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_service_scanner_package (string klass)
		{
			if (package_org_altbeacon_beacon_service_scanner_mappings == null) {
				// Six entries: three CycledLeScanner variants, DistinctPacketDetector,
				// ScanFilterUtils and its nested ScanFilterData.
				package_org_altbeacon_beacon_service_scanner_mappings = new string[] {
				"org/altbeacon/beacon/service/scanner/CycledLeScanner:AltBeaconOrg.BoundBeacon.Service.Scanner.CycledLeScanner",
				"org/altbeacon/beacon/service/scanner/CycledLeScannerForJellyBeanMr2:AltBeaconOrg.BoundBeacon.Service.Scanner.CycledLeScannerForJellyBeanMr2",
				"org/altbeacon/beacon/service/scanner/CycledLeScannerForLollipop:AltBeaconOrg.BoundBeacon.Service.Scanner.CycledLeScannerForLollipop",
				"org/altbeacon/beacon/service/scanner/DistinctPacketDetector:AltBeaconOrg.BoundBeacon.Service.Scanner.DistinctPacketDetector",
				"org/altbeacon/beacon/service/scanner/ScanFilterUtils:AltBeaconOrg.BoundBeacon.Service.Scanner.ScanFilterUtils",
				"org/altbeacon/beacon/service/scanner/ScanFilterUtils$ScanFilterData:AltBeaconOrg.BoundBeacon.Service.Scanner.ScanFilterUtils/ScanFilterData",
			};
			}
			return Lookup (package_org_altbeacon_beacon_service_scanner_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_simulator_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_simulator_package (string klass)
		{
			if (package_org_altbeacon_beacon_simulator_mappings == null) {
				// StaticBeaconSimulator is the only class listed for this package.
				package_org_altbeacon_beacon_simulator_mappings = new string[] {
				"org/altbeacon/beacon/simulator/StaticBeaconSimulator:AltBeaconOrg.BoundBeacon.Simulator.StaticBeaconSimulator",
			};
			}
			return Lookup (package_org_altbeacon_beacon_simulator_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_startup_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_startup_package (string klass)
		{
			if (package_org_altbeacon_beacon_startup_mappings == null) {
				// Two entries, RegionBootstrap and StartupBroadcastReceiver.
				package_org_altbeacon_beacon_startup_mappings = new string[] {
				"org/altbeacon/beacon/startup/RegionBootstrap:AltBeaconOrg.BoundBeacon.Startup.RegionBootstrap",
				"org/altbeacon/beacon/startup/StartupBroadcastReceiver:AltBeaconOrg.BoundBeacon.Startup.StartupBroadcastReceiver",
			};
			}
			return Lookup (package_org_altbeacon_beacon_startup_mappings, klass);
		}

		static string[] package_org_altbeacon_beacon_utils_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_beacon_utils_package (string klass)
		{
			if (package_org_altbeacon_beacon_utils_mappings == null) {
				// Three entries, all mapped into AltBeaconOrg.BoundBeacon.Utils.
				package_org_altbeacon_beacon_utils_mappings = new string[] {
				"org/altbeacon/beacon/utils/EddystoneTelemetryAccessor:AltBeaconOrg.BoundBeacon.Utils.EddystoneTelemetryAccessor",
				"org/altbeacon/beacon/utils/ProcessUtils:AltBeaconOrg.BoundBeacon.Utils.ProcessUtils",
				"org/altbeacon/beacon/utils/UrlBeaconUrlCompressor:AltBeaconOrg.BoundBeacon.Utils.UrlBeaconUrlCompressor",
			};
			}
			return Lookup (package_org_altbeacon_beacon_utils_mappings, klass);
		}

		/// <summary>
		/// Unlike the other tables, these entries map into AltBeaconOrg.Bluetooth rather than
		/// AltBeaconOrg.BoundBeacon.
		/// </summary>
		static string[] package_org_altbeacon_bluetooth_mappings;
		[global::System.Runtime.CompilerServices.MethodImplAttribute (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static global::System.Type lookup_org_altbeacon_bluetooth_package (string klass)
		{
			if (package_org_altbeacon_bluetooth_mappings == null) {
				// Five entries. They include BleAdvertisement and Pdu, the element type of the
				// list that BleAdvertisement.Pdus wraps.
				package_org_altbeacon_bluetooth_mappings = new string[] {
				"org/altbeacon/bluetooth/BleAdvertisement:AltBeaconOrg.Bluetooth.BleAdvertisement",
				"org/altbeacon/bluetooth/BluetoothCrashResolver:AltBeaconOrg.Bluetooth.BluetoothCrashResolver",
				"org/altbeacon/bluetooth/BluetoothMedic:AltBeaconOrg.Bluetooth.BluetoothMedic",
				"org/altbeacon/bluetooth/BluetoothTestJob:AltBeaconOrg.Bluetooth.BluetoothTestJob",
				"org/altbeacon/bluetooth/Pdu:AltBeaconOrg.Bluetooth.Pdu",
			};
			}
			return Lookup (package_org_altbeacon_bluetooth_mappings, klass);
		}
	}
}
