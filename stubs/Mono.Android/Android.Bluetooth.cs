// Stand-in for Mono.Android's Android.Bluetooth namespace: the phone's Bluetooth adapter (a device), which is
// on, and the devices paired with it; and, as the stand-in's own surface, the Bluetooth devices near the
// phone: a Zebra label printer and LE beacons. What the user does with them comes from a test's or a driver's
// own call: pairing a device (CreateBond, as in the phone's Bluetooth settings), and the phone coming into a
// beacon's range or leaving it. A printer answers what is sent over its connection as a Zebra printer does
// and keeps the rest, where a run reads it (ZebraPrinterDevice.Received).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Runtime;

namespace Android.Bluetooth
{
    [Register("android/bluetooth/BluetoothAdapter", DoNotGenerateAcw = true)]
    public sealed partial class BluetoothAdapter : Java.Lang.Object
    {
        private static readonly List<BluetoothDevice> Bonded = new List<BluetoothDevice>();

        private BluetoothAdapter()
        {
        }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool IsEnabled => true;

        /// <summary>
        /// The devices paired with the phone.
        /// </summary>
        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                lock (Bonded)
                    return Bonded.ToList();
            }
        }

        internal static void Bond(BluetoothDevice device)
        {
            lock (Bonded)
            {
                Bonded.RemoveAll(d => d.Address == device.Address);
                Bonded.Add(device);
            }
        }

        /// <summary>
        /// The paired device of the address, or null.
        /// </summary>
        internal static BluetoothDevice BondedDevice(string address)
        {
            lock (Bonded)
                return Bonded.LastOrDefault(d => string.Equals(d.Address, address, StringComparison.OrdinalIgnoreCase));
        }
    }

    [Register("android/bluetooth/BluetoothDevice", DoNotGenerateAcw = true)]
    public partial class BluetoothDevice : Java.Lang.Object
    {
        /// <summary>
        /// A device near the phone, with the name and address it shows (the stand-in's surface).
        /// </summary>
        public BluetoothDevice(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }

        public string Address { get; }

        /// <summary>
        /// Pairs the phone with the device, as the user does in the phone's Bluetooth settings.
        /// </summary>
        public bool CreateBond()
        {
            BluetoothAdapter.Bond(this);
            return true;
        }
    }

    /// <summary>
    /// A Zebra label printer near the phone (the stand-in's surface): a Bluetooth device that reads SGD
    /// commands ("! U1 getvar", "setvar" and "do" lines) and ZPL from its connection. It answers getvar with
    /// its settings (its model as device.product_name, the languages it reads as device.languages), takes
    /// setvar, and keeps the rest of what it is sent, as text, in Received.
    /// </summary>
    public sealed class ZebraPrinterDevice : BluetoothDevice
    {
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();
        private readonly StringBuilder _received = new StringBuilder();

        public ZebraPrinterDevice(string name, string address, string model)
            : base(name, address)
        {
            _settings["device.product_name"] = model;
            _settings["device.languages"] = "hybrid_xml_zpl";
        }

        /// <summary>
        /// What the printer was sent beside its SGD commands: the ZPL it printed.
        /// </summary>
        public string Received
        {
            get
            {
                lock (_received)
                    return _received.ToString();
            }
        }

        /// <summary>
        /// Takes what a connection sends; the answer it gives back (an SGD getvar's quoted value).
        /// </summary>
        internal byte[] Take(byte[] data)
        {
            var text = Encoding.UTF8.GetString(data);
            var answer = new StringBuilder();
            lock (_received)
            {
                if (!text.StartsWith("! U1 ", StringComparison.Ordinal))
                {
                    _received.Append(text);
                    return new byte[0];
                }

                foreach (var line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = line.Substring("! U1 ".Length).Split('"');
                    var command = parts[0].Trim();
                    var setting = parts.Length > 1 ? parts[1] : string.Empty;
                    if (command == "setvar" && parts.Length > 3)
                        _settings[setting] = parts[3];
                    else if (command == "getvar")
                        answer.Append('"').Append(_settings.TryGetValue(setting, out var value) ? value : "?").Append('"');
                }
            }

            return Encoding.UTF8.GetBytes(answer.ToString());
        }
    }

    /// <summary>
    /// A Bluetooth LE beacon near the phone (the stand-in's surface): it advertises its proximity UUID,
    /// major, minor and its transmit power calibrated at one metre. The phone coming into its range and
    /// leaving it come from a test's or a driver's own call.
    /// </summary>
    public sealed class BluetoothLeBeacon
    {
        private static readonly List<BluetoothLeBeacon> InRangeNow = new List<BluetoothLeBeacon>();

        public BluetoothLeBeacon(Guid proximityUuid, int major, int minor, int txPower = -59)
        {
            ProximityUuid = proximityUuid;
            Major = major;
            Minor = minor;
            TxPower = txPower;
        }

        /// <summary>
        /// Raised when a beacon comes into range or leaves it.
        /// </summary>
        internal static event Action InRangeChanged;

        /// <summary>
        /// The beacons the phone is in range of now.
        /// </summary>
        internal static List<BluetoothLeBeacon> InRange
        {
            get
            {
                lock (InRangeNow)
                    return InRangeNow.ToList();
            }
        }

        public Guid ProximityUuid { get; }

        public int Major { get; }

        public int Minor { get; }

        public int TxPower { get; }

        /// <summary>
        /// The strength, in dBm, the phone receives the beacon at while in its range.
        /// </summary>
        public int Rssi { get; private set; }

        /// <summary>
        /// The phone comes into the beacon's range and receives it at the strength given (dBm).
        /// </summary>
        public void ComeIntoRange(int rssi = -65)
        {
            lock (InRangeNow)
            {
                Rssi = rssi;
                InRangeNow.Remove(this);
                InRangeNow.Add(this);
            }

            InRangeChanged?.Invoke();
        }

        /// <summary>
        /// The phone leaves the beacon's range.
        /// </summary>
        public void LeaveRange()
        {
            lock (InRangeNow)
                InRangeNow.Remove(this);
            InRangeChanged?.Invoke();
        }
    }
}
