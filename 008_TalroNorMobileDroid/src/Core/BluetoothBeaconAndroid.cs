/*
 * Tracks which beacons are in range for one or more regions on Android using the AltBeacon
 * library, and publishes them through one observable collection of MobileBeacon.
 * StartRangingRegion and StopRangingRegion turn caller arguments into a Region. Each region is
 * either ranged at once or queued until OnBeaconServiceConnect reports the scanning service bound;
 * that callback registers this object as the range notifier and drains the queue. Each
 * DidRangeBeaconsInRegion callback compares the reported beacons with a per-region dictionary: it
 * adds new ones, replaces ones whose proximity band changed and drops ones no longer reported.
 * _regionLocker guards region and beacon state, and _readyLocker guards the ready flag and queue;
 * ToggleForegroundService rebinds the manager and relies on the connect callback to restore
 * readiness.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AltBeaconOrg.BoundBeacon;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Models;
using Plugin.CurrentActivity;
using TalroNor.Mobile.Droid.Core;
using Region = AltBeaconOrg.BoundBeacon.Region;


namespace TalroNor.Mobile.Droid.Core
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Acts both as the consumer that binds to the beacon service and as the range notifier that
	/// receives results, so the same instance is passed to Bind, Unbind and AddRangeNotifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class BluetoothBeaconAndroid : Java.Lang.Object, IBeaconConsumer, IRangeNotifier, Common.Mobile.Core.Interfaces.IBluetoothBeacon
	{
		#region Private Members

		/// <summary>
		/// Beacon Manager Instance.
		/// </summary>
		private readonly BeaconManager _beaconManager;

		/// <summary>
		/// Beacons In Range Collection.
		/// </summary>
		private readonly ObservableCollection<MobileBeacon> _beaconsInRangeList;

		/// <summary>
		/// Dictionary of Ranged Beacons.
		/// </summary>
		private readonly Dictionary<string, Dictionary<Tuple<Guid, int, int>, IBeacon>> _rangedBeacons;

		/// <summary>
		/// List of Queued Regions to be Ranged.
		/// </summary>
		private readonly List<Region> _queuedRangingRegions = new List<Region>();

		/// <summary>
		/// List of Ranged Regions.
		/// </summary>
		private readonly List<Region> _rangedRegions = new List<Region>();

		/// <summary>
		/// Ready Locker
		/// </summary>
		private readonly object _readyLocker = new object();

		/// <summary>
		/// Region Locker.
		/// </summary>
		private readonly object _regionLocker = new object();

		/// <summary>
		/// Bluetooth Adapter.
		/// </summary>
		private readonly BluetoothAdapter _bluetoothAdapter = BluetoothAdapter.DefaultAdapter;

		/// <summary>
		/// Ranged Region.
		/// </summary>
		private Region _region = new Region("rid",
			new List<Identifier>
			{
				Identifier.Parse(EstimoteDefaultUUID)
			});

		/// <summary>
		/// Stopped Bool. 
		/// </summary>
		private bool _stopped;

		/// <summary>
		/// Ready bool.
		/// </summary>
		private bool _ready;

		#endregion

		#region Constants

		/// <summary>
		/// Beacon Log.
		/// </summary>
		private const string BeaconLogId = "#### [BEACON] ";

		/// <summary>
		/// Estimote Default UUID.
		/// </summary>
		private const string EstimoteDefaultUUID = "B9407F30-F5F8-466E-AFF9-25556B57FE6D";

		/// <summary>
		/// Estimote Beacon Layout.
		/// </summary>
		private const string EstimoteBeaconLayout = "m:2-3=0215,i:4-19,i:20-21,i:22-23,p:24-24";

		#endregion

		#region Public Properties

		/// <summary>
		/// Get the Bluetooth Enabled
		/// </summary>
		public bool BluetoothEnabled => _bluetoothAdapter != null && _bluetoothAdapter.IsEnabled;

		/// <summary>
		/// Get the Beacon Manager
		/// </summary>
		public BeaconManager BeaconManager => _beaconManager;

		/// <summary>
		/// Is Ranging.
		/// </summary>
		public bool IsRanging { get; private set; }

		/// <summary>
		/// Application Context.
		/// </summary>
		public Context ApplicationContext => CrossCurrentActivity.Current.Activity;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BluetoothBeaconAndroid"/> class.
		/// </summary>
		public BluetoothBeaconAndroid()
		{
			// The readonly collection is never replaced, so the reference handed out by
			// GetBeaconsInRangeList stays live and observers see every later add, remove and
			// clear.
			_beaconsInRangeList = new ObservableCollection<MobileBeacon>();
			// Outer key is a region's UniqueId and inner key is a beacon's (proximity UUID, major,
			// minor) triple, so a beacon reported in two regions is held, and listed in the
			// collection, once per region.
			_rangedBeacons = new Dictionary<string, Dictionary<Tuple<Guid, int, int>, IBeacon>>();

			if (_beaconManager == null)
			{
				_beaconManager = BeaconManager.GetInstanceForApplication(ApplicationContext);
				_beaconManager.SetEnableScheduledScanJobs(false);
				// Clearing first leaves the custom layout as the only parser, so only
				// advertisements matching it are reported.
				_beaconManager.BeaconParsers.Clear();
				_beaconManager.BeaconParsers.Add(new BeaconParser().SetBeaconLayout(EstimoteBeaconLayout));
			}

			// Ranging requests made before OnBeaconServiceConnect fires are queued, not started.
			_beaconManager.Bind(this);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BluetoothBeaconAndroid"/> class.
		/// </summary>
		/// <param name="handle"></param>
		/// <param name="jniHandleOwnership"></param>
		public BluetoothBeaconAndroid(IntPtr handle, JniHandleOwnership jniHandleOwnership) : base(handle, jniHandleOwnership)
		{
			// Repeats the default constructor's setup, so an instance created from a JNI handle is
			// configured and bound the same way.
			_beaconsInRangeList = new ObservableCollection<MobileBeacon>();
			_rangedBeacons = new Dictionary<string, Dictionary<Tuple<Guid, int, int>, IBeacon>>();

			if (_beaconManager == null)
			{
				_beaconManager = BeaconManager.GetInstanceForApplication(ApplicationContext);
				_beaconManager.SetEnableScheduledScanJobs(false);
				_beaconManager.BeaconParsers.Clear();
				_beaconManager.BeaconParsers.Add(new BeaconParser().SetBeaconLayout(EstimoteBeaconLayout));
			}

			_beaconManager.Bind(this);
		}

		#endregion

		#region Public Methods

		public ObservableCollection<MobileBeacon> GetBeaconsInRangeList()
		{
			return _beaconsInRangeList;
		}

		/// <summary>
		/// Builds the target region into _region, then starts ranging it or queues it. A null UUID
		/// gives a region with no identifiers, which matches any beacon the parser accepts.
		/// </summary>
		public void StartRangingRegion(Guid? beaconProximityUuid, int beaconMajor = 0, int beaconMinor = 0,
			string friendlyRegionName = "")
		{
			// IsRanging and _stopped reflect only the latest start or stop call, not how many
			// regions are being ranged.
			IsRanging = true;

			// Clearing _stopped re-enables DidRangeBeaconsInRegion after ClearRangedBeaconLists
			// set it when the last region was stopped.
			if (_stopped)
			{
				_stopped = false;
			}

			if (beaconProximityUuid == null)
			{
				// The name is used as given here, so an empty name yields an empty UniqueId;
				// SetRangingRegion instead substitutes a fixed name for blanks.
				_region = new Region(friendlyRegionName, null, null, null);
			}
			else
			{
				SetRangingRegion(beaconProximityUuid.Value, beaconMajor, beaconMinor, friendlyRegionName);
			}

			// The re-check under _readyLocker queues the region only while the service is still
			// not connected, since OnBeaconServiceConnect sets _ready under the same lock.
			if (!_ready)
			{
				lock (_readyLocker)
				{
					if (!_ready)
					{
						Log("QUEUING TO RANGE -> " + RegionIdentification(_region));
						_queuedRangingRegions.Add(_region);
						return;
					}
				}
			}

			Log("STARTING TO RANGE -> " + RegionIdentification(_region));
			_beaconManager.StartRangingBeaconsInRegion(_region);
			// Starting the same region twice adds it twice; StopRangingRegion's RemoveAll removes
			// every copy.
			_rangedRegions.Add(_region);
		}

		/// <summary>
		/// The region is rebuilt from the arguments, so stopping must pass the same UUID, major,
		/// minor and name used to start; the lists match on identifiers and UniqueId.
		/// </summary>
		public void StopRangingRegion(Guid? beaconProximityUuid, int beaconMajor = 0, int beaconMinor = 0,
			string friendlyRegionName = "")
		{
			IsRanging = false;

			if (beaconProximityUuid == null)
			{
				_region = new Region(friendlyRegionName, null, null, null);
			}
			else
			{
				SetRangingRegion(beaconProximityUuid.Value, beaconMajor, beaconMinor, friendlyRegionName);
			}

			Log("STOPING TO RANGE -> " + RegionIdentification(_region));
			_beaconManager.StopRangingBeaconsInRegion(_region);

			// Lock order is _regionLocker then _readyLocker; code that needs both must take them
			// in this order.
			lock (_regionLocker)
			{
				_rangedRegions.RemoveAll(IsRegionEqual(_region));
				lock (_readyLocker)
				{
					_queuedRangingRegions.RemoveAll(IsRegionEqual(_region));
				}
				// Runs after the removal so ClearRangedBeaconLists can see whether any ranged
				// region remains.
				ClearRangedBeaconLists(_region);
			}
		}

		/// <summary>
		/// The library calls this once the service is bound, including after each rebind in
		/// ToggleForegroundService, which also calls it directly when no rebind happens.
		/// </summary>
		public void OnBeaconServiceConnect()
		{
			Log("OnServiceReady CALLED");

			lock (_readyLocker)
			{
				_ready = true;
			}

			// Removing all notifiers first keeps this instance registered once across repeated
			// connects.
			_beaconManager.RemoveAllRangeNotifiers();
			_beaconManager.AddRangeNotifier(this);

			// Queued regions start in the order received; clearing the queue afterwards keeps a
			// later reconnect from starting them again.
			foreach (Region region in _queuedRangingRegions)
			{
				Log("STARTING TO RANGE (QUEUED) -> " + RegionIdentification(region));
				_beaconManager.StartRangingBeaconsInRegion(region);
				_rangedRegions.Add(region);
			}

			_queuedRangingRegions.Clear();
		}

		public bool BindService(Intent intent, IServiceConnection serviceConnection, [GeneratedEnum] Bind flags)
		{
			return CrossCurrentActivity.Current.Activity.BindService(intent, serviceConnection, flags);
		}

		public void UnbindService(IServiceConnection serviceConnection)
		{
			try
			{
				CrossCurrentActivity.Current.Activity.UnbindService(serviceConnection);
			}
			catch (Java.Lang.IllegalArgumentException)
			{
				// https://code.google.com/p/android/issues/detail?id=5921
				// It is harmless exception. Do not report in HockeyApp.
			}
		}

		/// <summary>
		/// Results are ignored unless ranging is active and the region is still in _rangedRegions,
		/// so late callbacks after a stop do not refill the lists.
		/// </summary>
		public void DidRangeBeaconsInRegion(ICollection<Beacon> beacons, Region region)
		{
			lock (_regionLocker)
			{
				if (_stopped)
				{
					Log("NOT RANGING FOR BEACONS -> SKIPPED");
					return;
				}

				if (!_rangedRegions.Contains(region, RegionEqualityComparer.Instance))
				{
					Log("NOT RANGING FOR BEACONS IN REGION " + region.UniqueId + " -> SKIPPED");
					return;
				}


				if (!_rangedBeacons.ContainsKey(region.UniqueId))
				{
					_rangedBeacons.Add(region.UniqueId, new Dictionary<Tuple<Guid, int, int>, IBeacon>());
				}

				if (!_rangedBeacons.TryGetValue(region.UniqueId, out Dictionary<Tuple<Guid, int, int>, IBeacon> rangedBeaconsInRegion))
				{
					return;
				}

				// Snapshot of the beacons known before this callback; each reported beacon removes
				// its key. Whatever is left was not reported this time and is dropped, so a beacon
				// missed by one scan is removed and later re-added as new.
				var keysToBeRemoved = rangedBeaconsInRegion.Keys.ToList();

				foreach (Beacon beacon in beacons)
				{
					// Guid.Parse throws FormatException if the first identifier's text is not a
					// GUID.
					var proximityUuid = Guid.Parse(beacon.Id1.ToString());
					int major = beacon.Id2.ToInt();
					int minor = beacon.Id3.ToInt();
					EnumBeaconProximity proximity = CalculateBeaconDistance(beacon);

					var tuple = Tuple.Create(proximityUuid, major, minor);

					if (rangedBeaconsInRegion.TryGetValue(tuple, out IBeacon existingKey))
					{
						keysToBeRemoved.Remove(tuple);

						// An Unknown reading keeps the existing entry. A real change replaces the
						// entry rather than editing it, so collection observers see a remove
						// followed by an add with the new proximity.
						if (proximity != EnumBeaconProximity.Unknown && existingKey.BeaconProximity != proximity)
						{
							Log($"PROXIMITY CHANGED -> {proximityUuid} : {major} : {minor} -> FROM {existingKey.BeaconProximity} TO {proximity}");
							rangedBeaconsInRegion.Remove(tuple);
							_beaconsInRangeList.Remove((MobileBeacon)existingKey);

							existingKey = new MobileBeacon(proximityUuid, major, minor, proximity);
							rangedBeaconsInRegion.Add(tuple, existingKey);
							_beaconsInRangeList.Add((MobileBeacon)existingKey);
						}
					}
					else
					{
						Log($"NEW BEACON IN RANGE -> {proximityUuid} : {major} : {minor} -> PROXIMITY {proximity}");

						existingKey = new MobileBeacon(proximityUuid, major, minor, proximity);
						rangedBeaconsInRegion.Add(tuple, existingKey);
						_beaconsInRangeList.Add((MobileBeacon)existingKey);
					}
				}

				foreach (Tuple<Guid, int, int> keyToBeRemoved in keysToBeRemoved)
				{
					Log($"BEACON OUT OF RANGE -> {keyToBeRemoved.Item1} : {keyToBeRemoved.Item2} : {keyToBeRemoved.Item3}");

					if (rangedBeaconsInRegion.TryGetValue(keyToBeRemoved, out IBeacon rangedBeaconToRemove))
					{
						rangedBeaconsInRegion.Remove(keyToBeRemoved);
						_beaconsInRangeList.Remove((MobileBeacon)rangedBeaconToRemove);
					}
				}
			}
		}

		/// <summary>
		/// Switches foreground-service scanning on (notification given and id above zero) or off.
		/// While bound, _ready is cleared first so StartRangingRegion calls made during the switch
		/// are queued.
		/// </summary>
		public void ToggleForegroundService(Notification notification = null, int notificationId = 0)
		{
			bool wasBound = _beaconManager.IsAnyConsumerBound;

			if (wasBound)
			{
				lock (_readyLocker)
				{
					_ready = false;
				}
			}

			if (notification != null && notificationId > 0)
			{
				// toggle foreground service only if notificationId is different
				// from the current one in order to prevent a system error
				if (_beaconManager.ForegroundServiceNotificationId == notificationId)
				{
					// No switch and so no rebind happens, so calling OnBeaconServiceConnect
					// directly restores the _ready flag just cleared.
					if (wasBound)
					{
						OnBeaconServiceConnect();
					}

					return;
				}

				// The manager is unbound before its foreground setting changes, and rebound at the
				// end only if it was bound on entry.
				if (_beaconManager.IsAnyConsumerBound)
				{
					_beaconManager.Unbind(this);
				}

				_beaconManager.EnableForegroundServiceScanning(notification, notificationId);
			}
			else
			{
				int currentNotificationId = _beaconManager.ForegroundServiceNotificationId;

				// A current id of zero or less means foreground scanning is already off, so there
				// is nothing to disable.
				if (currentNotificationId <= 0)
				{
					if (wasBound)
					{
						OnBeaconServiceConnect();
					}

					return;
				}

				if (_beaconManager.IsAnyConsumerBound)
				{
					_beaconManager.Unbind(this);
				}

				_beaconManager.DisableForegroundServiceScanning();
			}

			// Rebinding leads to OnBeaconServiceConnect, which sets _ready and starts regions
			// queued meanwhile.
			if (wasBound)
			{
				_beaconManager.Bind(this);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Clear Ranged Beacon Lists.
		/// </summary>
		/// <param name="region"></param>
		private void ClearRangedBeaconLists(Region region)
		{
			// With no ranged region left, all beacons are wiped whichever region was stopped, and
			// _stopped blocks range callbacks until the next StartRangingRegion.
			if (_rangedRegions.Count == 0)
			{
				_beaconsInRangeList.Clear();
				_rangedBeacons.Clear();
				Log("NO RANGED REGIONS AVAILABLE -> LIST CLEARED");
				_stopped = true;
				return;
			}

			if (_rangedBeacons.TryGetValue(region.UniqueId, out Dictionary<Tuple<Guid, int, int>, IBeacon> rangedBeaconsInRegion))
			{
				_rangedBeacons.Remove(region.UniqueId);

				// Cast is lazy; the later Count enumerates the detached dictionary's values again,
				// which still hold the region's beacons.
				IEnumerable<MobileBeacon> removedRangedBeaconsInRegion = rangedBeaconsInRegion.Values.Cast<MobileBeacon>();

				foreach (MobileBeacon rangedBeaconToRemove in removedRangedBeaconsInRegion)
				{
					_beaconsInRangeList.Remove(rangedBeaconToRemove);
				}

				Log($"CLEARED {removedRangedBeaconsInRegion.Count()} BEACONS FROM REGION {region.UniqueId}");
			}
		}

		/// <summary>
		/// Set up ranging region.
		/// </summary>
		/// <param name="beaconProximityUuid"></param>
		/// <param name="beaconMajor"></param>
		/// <param name="beaconMinor"></param>
		/// <param name="friendlyRegionName"></param>
		private void SetRangingRegion(Guid beaconProximityUuid, int beaconMajor = 0, int beaconMinor = 0, string friendlyRegionName = "")
		{
			// Blank names fall back to the same fixed name as the default region, so unnamed
			// regions share a UniqueId.
			friendlyRegionName = string.IsNullOrWhiteSpace(friendlyRegionName) ? "rid" : friendlyRegionName;

			// An empty GUID selects the constant default UUID, and major and minor are ignored.
			if (beaconProximityUuid == Guid.Empty)
			{
				_region = new Region(friendlyRegionName,
					new List<Identifier>
					{
						Identifier.Parse(EstimoteDefaultUUID)
					});
				return;
			}

			// Major and minor narrow the region only when positive, and minor only together with a
			// positive major: (uuid, 5, 0) gives UUID plus major 5, while (uuid, 0, 7) gives the
			// UUID alone.
			if (beaconMajor > 0)
			{
				if (beaconMinor > 0)
				{
					_region = new Region(friendlyRegionName, Identifier.Parse(beaconProximityUuid.ToString()),
						Identifier.FromInt(beaconMajor), Identifier.FromInt(beaconMinor));
					return;
				}

				_region = new Region(friendlyRegionName,
					new List<Identifier>
					{
						Identifier.Parse(beaconProximityUuid.ToString()),
						Identifier.FromInt(beaconMajor)
					});
				return;
			}

			_region = new Region(friendlyRegionName,
				new List<Identifier>
				{
					Identifier.Parse(beaconProximityUuid.ToString())
				});
		}

		/// <summary>
		/// Log Message.
		/// </summary>
		/// <param name="message"></param>
		private void Log(string message)
		{
		}

		/// <summary>
		/// Calculate Beacon Proximity.
		/// </summary>
		/// <param name="beacon"></param>
		/// <returns></returns>
		private static EnumBeaconProximity CalculateBeaconDistance(Beacon beacon)
		{
			// see: http://stackoverflow.com/a/20434019/3652930
			double distance = Math.Round(Math.Pow(10, (beacon.TxPower - beacon.Rssi) / 20.0d), 4);
			// Distance is 10 raised to (TxPower − Rssi)/20, rounded to four places; bands are
			// [0,1] Immediate, (1,8] Near, above 8 Far. With TxPower −59: Rssi −55 gives 10^−0.2 ≈
			// 0.631 (Immediate), Rssi −65 gives 10^0.3 ≈ 1.9953 (Near), Rssi −80 gives 10^1.05 ≈
			// 11.22 (Far).
			var proximity = new EnumBeaconProximity();

			if (distance >= 0 && distance <= 1)
			{
				proximity = EnumBeaconProximity.Immediate;
			}
			else if (distance > 1 && distance <= 8)
			{
				proximity = EnumBeaconProximity.Near;
			}
			else if (distance > 8)
			{
				proximity = EnumBeaconProximity.Far;
			}

			return proximity;
		}

		/// <summary>
		/// Region Equality Comparer.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		private Predicate<Region> IsRegionEqual(Region reference)
		{
			// Wraps the shared comparer as a predicate for List.RemoveAll.
			return x => RegionEqualityComparer.Instance.Equals(x, reference);
		}

		/// <summary>
		/// Region Identify.
		/// </summary>
		/// <param name="region"></param>
		/// <returns>Region Identity.</returns>
		private string RegionIdentification(Region region)
		{
			// Missing identifiers print as null for the UUID and 0 for major and minor.
			return $"{region.Id1?.ToString() ?? "null"} : {region.Id2?.ToString() ?? "0"} : {region.Id3?.ToString() ?? "0"}";
		}

		#endregion

		#region Dispose and Classes 

		/// <summary>
		/// Dispose all resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unbinding on explicit disposal releases this consumer's binding to the scanning
				// service.
				_beaconManager?.Unbind(this);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// RegionEqualityComparer class.
		/// </summary>
		private class RegionEqualityComparer : IEqualityComparer<Region>
		{
			public static RegionEqualityComparer Instance { get; } = new RegionEqualityComparer();

			/// <summary>
			/// Check if the regions are the same.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns>Equals</returns>
			public bool Equals(Region x, Region y)
			{
				if (x == null && y == null)
				{
					return true;
				}

				if (x == null || y == null)
				{
					return false;
				}

				if (ReferenceEquals(x, y))
				{
					return true;
				}

				// Identifiers and UniqueId must both agree, so equal identifiers under a different
				// name count as a different region.
				return x.HasSameIdentifiers(y) && x.UniqueId == y.UniqueId;
			}

			/// <summary>
			/// Get Hash Code.
			/// </summary>
			/// <param name="obj"></param>
			/// <returns>HashCode</returns>
			public int GetHashCode(Region obj)
			{
				if (obj == null)
				{
					return 0;
				}

				// Hashes the first three identifiers and UniqueId, the parts of a region that
				// Equals compares.
				return HashCode.Combine(obj.Id1, obj.Id2, obj.Id3, obj.UniqueId);
			}
		}

		#endregion
	}
}
