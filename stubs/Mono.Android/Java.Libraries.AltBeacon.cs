// Stand-in for the Java side of the AltBeacon library that 002 binds (org.altbeacon.beacon), as the Java VM
// (JavaVM) runs it: the application's beacon manager, its regions, identifiers and the beacons it sees, over
// the phone's Bluetooth (Android.Bluetooth's BluetoothLeBeacon: the beacons in range, put there by a test's
// or a driver's own call). A consumer that binds is told on the main thread that the beacon service is
// connected. While a region is ranged, the range notifiers are told on the main thread of the beacons in
// range that match it: when its ranging starts and whenever the beacons in range change.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Bluetooth;
using Android.OS;

namespace Android.Runtime
{
    internal static partial class JavaLibraries
    {
        internal static IEnumerable<JavaClass> AltBeacon()
        {
            yield return new JavaClass("org/altbeacon/beacon/BeaconManager", invokeStatic: (method, signature, args) =>
                method == "getInstanceForApplication" ? BeaconManager.Instance : JavaVM.NotStoodIn);
            yield return new JavaClass("org/altbeacon/beacon/Identifier", invokeStatic: (method, signature, args) =>
                method == "parse" ? Identifier.Parse((string)args[0])
                : method == "fromInt" ? new Identifier(args[0].ToString())
                : JavaVM.NotStoodIn);
            yield return new JavaClass("org/altbeacon/beacon/Region", construct: (signature, args) => new Region(args));
        }

        private sealed class BeaconManager : JavaObject
        {
            private static BeaconManager _instance;

            private readonly List<object> _consumers = new List<object>();
            private readonly List<object> _notifiers = new List<object>();
            private readonly List<Region> _ranged = new List<Region>();
            private int _foregroundNotificationId = -1;

            private BeaconManager()
                : base("org/altbeacon/beacon/BeaconManager")
            {
                BluetoothLeBeacon.InRangeChanged += () => Looper.MainLooper.Post(RangeAll, 0);
            }

            public static BeaconManager Instance
            {
                get
                {
                    lock (typeof(BeaconManager))
                        return _instance ?? (_instance = new BeaconManager());
                }
            }

            public override object Invoke(string method, string signature, object[] args)
            {
                lock (this)
                {
                    switch (method)
                    {
                        case "bind":
                            _consumers.Add(args[0]);
                            Looper.MainLooper.Post(() => JavaVM.CallBack(args[0], "onBeaconServiceConnect", "()V"), 0);
                            return null;
                        case "unbind":
                            _consumers.Remove(args[0]);
                            return null;
                        case "isAnyConsumerBound":
                            return _consumers.Count > 0;
                        case "addRangeNotifier":
                            _notifiers.Add(args[0]);
                            return null;
                        case "removeAllRangeNotifiers":
                            _notifiers.Clear();
                            return null;
                        case "startRangingBeaconsInRegion":
                            var region = (Region)args[0];
                            _ranged.RemoveAll(r => r.UniqueId == region.UniqueId);
                            _ranged.Add(region);
                            // Notifiers hear of a region only when its ranging starts and when the
                            // beacons in range change, not once per scan cycle as in AltBeacon, so
                            // no repeated or empty result arrives while nothing changes.
                            Looper.MainLooper.Post(() => Range(region), 0);
                            return null;
                        case "stopRangingBeaconsInRegion":
                            _ranged.RemoveAll(r => r.UniqueId == ((Region)args[0]).UniqueId);
                            return null;
                        case "getForegroundServiceNotificationId":
                            return _foregroundNotificationId;
                        case "enableForegroundServiceScanning":
                            _foregroundNotificationId = (int)args[1];
                            return null;
                        case "disableForegroundServiceScanning":
                            _foregroundNotificationId = -1;
                            return null;
                        // Ignored here, where AltBeacon uses this to switch between scheduled scan
                        // jobs and its scanning service.
                        case "setEnableScheduledScanJobs":
                            return null;
                        default:
                            return JavaVM.NotStoodIn;
                    }
                }
            }

            private void RangeAll()
            {
                List<Region> ranged;
                lock (this)
                    ranged = _ranged.ToList();
                ranged.ForEach(Range);
            }

            private void Range(Region region)
            {
                List<object> notifiers;
                lock (this)
                {
                    if (!_ranged.Contains(region))
                        return;
                    notifiers = _notifiers.ToList();
                }

                var beacons = new JavaArrayList(BluetoothLeBeacon.InRange.Where(region.Matches).Select(b => new Beacon(b)));
                foreach (var notifier in notifiers)
                    JavaVM.CallBack(notifier, "didRangeBeaconsInRegion", "(Ljava/util/Collection;Lorg/altbeacon/beacon/Region;)V", beacons, region);
            }
        }

        /// <summary>
        /// An identifier: a UUID (written lowercase, with its dashes) or a number.
        /// </summary>
        private sealed class Identifier : JavaObject
        {
            public Identifier(string value)
                : base("org/altbeacon/beacon/Identifier")
            {
                Value = value;
            }

            public string Value { get; }

            /// <summary>
            /// Accepts only a UUID or a decimal integer here, and any other text makes int.Parse
            /// throw, unlike AltBeacon's Identifier.parse, which also reads hexadecimal text such
            /// as 0x followed by hex digits.
            /// </summary>
            public static Identifier Parse(string text) =>
                new Identifier(Guid.TryParse(text, out var uuid) ? uuid.ToString() : int.Parse(text).ToString());

            public override object Invoke(string method, string signature, object[] args)
            {
                switch (method)
                {
                    case "toString":
                        return Value;
                    case "toInt":
                        return int.Parse(Value);
                    case "equals":
                        return (args[0] as Identifier)?.Value == Value;
                    default:
                        return JavaVM.NotStoodIn;
                }
            }
        }

        /// <summary>
        /// A region: its unique id and up to three identifiers, a missing one matching any.
        /// </summary>
        private sealed class Region : JavaObject
        {
            private readonly List<Identifier> _identifiers;

            public Region(object[] args)
                : base("org/altbeacon/beacon/Region")
            {
                UniqueId = (string)args[0];
                // (String, List) or (String, Identifier, Identifier, Identifier); a list handed in is
                // the managed peers of its identifiers.
                var identifiers = args.Length == 2
                    ? ((IEnumerable<object>)args[1] ?? Enumerable.Empty<object>()).Select(i => JavaVM.Object(((IJavaObject)i).Handle))
                    : args.Skip(1);
                _identifiers = identifiers.Cast<Identifier>().ToList();
            }

            public string UniqueId { get; }

            private Identifier Id(int index) => index < _identifiers.Count ? _identifiers[index] : null;

            public bool Matches(BluetoothLeBeacon beacon) =>
                (Id(0) == null || Id(0).Value == beacon.ProximityUuid.ToString())
                && (Id(1) == null || Id(1).Value == beacon.Major.ToString())
                && (Id(2) == null || Id(2).Value == beacon.Minor.ToString());

            public override object Invoke(string method, string signature, object[] args)
            {
                switch (method)
                {
                    case "getUniqueId":
                        return UniqueId;
                    case "getId1":
                        return Id(0);
                    case "getId2":
                        return Id(1);
                    case "getId3":
                        return Id(2);
                    case "hasSameIdentifiers":
                        var other = (Region)args[0];
                        return Enumerable.Range(0, 3).All(i => Id(i)?.Value == other.Id(i)?.Value);
                    case "toString":
                        return $"id1: {Id(0)?.Value} id2: {Id(1)?.Value} id3: {Id(2)?.Value}";
                    default:
                        return JavaVM.NotStoodIn;
                }
            }
        }

        /// <summary>
        /// A beacon seen in range: its identifiers, calibrated power and the strength it was received at.
        /// </summary>
        private sealed class Beacon : JavaObject
        {
            private readonly Identifier[] _identifiers;
            private readonly int _txPower;
            private readonly int _rssi;

            public Beacon(BluetoothLeBeacon beacon)
                : base("org/altbeacon/beacon/Beacon")
            {
                _identifiers = new[] { new Identifier(beacon.ProximityUuid.ToString()), new Identifier(beacon.Major.ToString()), new Identifier(beacon.Minor.ToString()) };
                _txPower = beacon.TxPower;
                _rssi = beacon.Rssi;
            }

            public override object Invoke(string method, string signature, object[] args)
            {
                switch (method)
                {
                    case "getId1":
                        return _identifiers[0];
                    case "getId2":
                        return _identifiers[1];
                    case "getId3":
                        return _identifiers[2];
                    case "getTxPower":
                        return _txPower;
                    case "getRssi":
                        return _rssi;
                    default:
                        return JavaVM.NotStoodIn;
                }
            }
        }
    }
}
