// Stand-in for the Flic2 alert-button library's Android binding, which is not served: the manager,
// buttons, button listener and scan callback that 008 calls, over the phone's Bluetooth (on). The buttons
// themselves are devices near the phone (Flic2PhysicalButton, the stand-in's surface): what the user does
// with one comes from a test's or a driver's own call. A button held down for seven seconds advertises for
// pairing; a scan that is running, or the next one, finds it, pairs and connects it, and completes with it.
// A paired button's click, double click or hold reaches the listeners of its Flic2Button on the manager's
// handler. The pairings are kept with the app's files, so an app on other files (a new install) has none.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Application = Android.App.Application;

namespace IO.Flic.Flic2libandroid
{
    [Register("io/flic/flic2libandroid/Flic2Manager", DoNotGenerateAcw = true)]
    public partial class Flic2Manager : Java.Lang.Object
    {
        private static readonly object Sync = new object();
        private static Flic2Manager _instance;
        private readonly Handler _handler;
        private readonly string _files;
        private readonly List<Flic2Button> _buttons = new List<Flic2Button>();
        private IFlic2ScanCallback _scan;

        private Flic2Manager(Handler handler)
        {
            _handler = handler;
            _files = Application.HostDataDirectory;
        }

        /// <summary>
        /// The paired buttons (a copy).
        /// </summary>
        public IList<Flic2Button> Buttons
        {
            get
            {
                lock (Sync)
                    return _buttons.ToList();
            }
        }

        public static Flic2Manager InitAndGetInstance(Context context, Handler handler)
        {
            lock (Sync)
            {
                if (_instance == null || _instance._files != Application.HostDataDirectory)
                    _instance = new Flic2Manager(handler);
                return _instance;
            }
        }

        public void ForgetButton(Flic2Button button)
        {
            lock (Sync)
                _buttons.Remove(button);
        }

        public void StartScan(IFlic2ScanCallback callback)
        {
            lock (Sync)
                _scan = callback;
            Flic2PhysicalButton.Advertising().ForEach(Found);
        }

        public void StopScan()
        {
            lock (Sync)
                _scan = null;
        }

        /// <summary>
        /// A button advertising for pairing: a running scan pairs and connects it, and completes with it.
        /// </summary>
        internal static void Advertised(Flic2PhysicalButton physical)
        {
            Flic2Manager manager;
            lock (Sync)
                manager = _instance;
            manager?.Found(physical);
        }

        private void Found(Flic2PhysicalButton physical)
        {
            IFlic2ScanCallback scan;
            Flic2Button paired;
            lock (Sync)
            {
                scan = _scan;
                paired = _buttons.FirstOrDefault(b => b.BdAddr == physical.BdAddr);
                if (scan == null || paired != null)
                {
                    if (scan != null)
                        _handler.Post(() => scan.OnDiscoveredAlreadyPairedButton(paired));
                    return;
                }

                _scan = null;
                physical.Paired();
                paired = new Flic2Button(physical.BdAddr, _handler);
                _buttons.Add(paired);
            }

            _handler.Post(() =>
            {
                scan.OnDiscovered(physical.BdAddr);
                scan.OnConnected();
                scan.OnComplete(Flic2ScanCallback.ResultSuccess, 0, paired);
            });
        }

        /// <summary>
        /// The paired button of the address, if the app's manager has one.
        /// </summary>
        internal static Flic2Button Paired(string bdAddr)
        {
            lock (Sync)
                return _instance?._buttons.FirstOrDefault(b => b.BdAddr == bdAddr);
        }
    }

    [Register("io/flic/flic2libandroid/Flic2Button", DoNotGenerateAcw = true)]
    public partial class Flic2Button : Java.Lang.Object
    {
        private readonly List<Flic2ButtonListener> _listeners = new List<Flic2ButtonListener>();
        private readonly Handler _handler;

        internal Flic2Button(string bdAddr, Handler handler)
        {
            BdAddr = bdAddr;
            _handler = handler;
        }

        public string BdAddr { get; }

        public string Name { get; set; }

        public void Connect()
        {
        }

        public void DisconnectOrAbortPendingConnection()
        {
        }

        public void AddListener(Flic2ButtonListener listener)
        {
            lock (_listeners)
                _listeners.Add(listener);
        }

        /// <summary>
        /// Tells the listeners, on the manager's handler, of a press of the button.
        /// </summary>
        internal void Pressed(bool isSingleClick, bool isDoubleClick, bool isHold)
        {
            var timestamp = SystemClock.UptimeMillis();
            _handler.Post(() =>
            {
                List<Flic2ButtonListener> listeners;
                lock (_listeners)
                    listeners = _listeners.ToList();
                listeners.ForEach(l => l.OnButtonSingleOrDoubleClickOrHold(this, false, false, timestamp, isSingleClick, isDoubleClick, isHold));
            });
        }
    }

    /// <summary>
    /// A Flic 2 button near the phone (the stand-in's surface), as the user handles it.
    /// </summary>
    public sealed class Flic2PhysicalButton
    {
        private static readonly List<Flic2PhysicalButton> PairingMode = new List<Flic2PhysicalButton>();

        public Flic2PhysicalButton(string bdAddr)
        {
            BdAddr = bdAddr;
        }

        public string BdAddr { get; }

        /// <summary>
        /// The user holds the button down for seven seconds: it advertises for pairing until a scan pairs it.
        /// </summary>
        public void HoldToPair()
        {
            lock (PairingMode)
                if (!PairingMode.Contains(this))
                    PairingMode.Add(this);
            Flic2Manager.Advertised(this);
        }

        public void Click() => Flic2Manager.Paired(BdAddr)?.Pressed(true, false, false);

        public void DoubleClick() => Flic2Manager.Paired(BdAddr)?.Pressed(false, true, false);

        public void Hold() => Flic2Manager.Paired(BdAddr)?.Pressed(false, false, true);

        internal static List<Flic2PhysicalButton> Advertising()
        {
            lock (PairingMode)
                return PairingMode.ToList();
        }

        internal void Paired()
        {
            lock (PairingMode)
                PairingMode.Remove(this);
        }
    }

    [Register("io/flic/flic2libandroid/Flic2ButtonListener", DoNotGenerateAcw = true)]
    public abstract partial class Flic2ButtonListener : Java.Lang.Object
    {
        public virtual void OnConnect(Flic2Button button)
        {
        }

        public virtual void OnReady(Flic2Button button, long timestamp)
        {
        }

        public virtual void OnDisconnect(Flic2Button button)
        {
        }

        public virtual void OnButtonSingleOrDoubleClickOrHold(Flic2Button button, bool wasQueued, bool lastQueued, long timestamp, bool isSingleClick, bool isDoubleClick, bool isHold)
        {
        }
    }

    public static partial class Flic2ScanCallback
    {
        public const int ResultSuccess = 0;
        public const int ResultCanceled = 1;
        public const int ResultFailedNoNewButtonsFound = 5;
    }

    [Register("io/flic/flic2libandroid/Flic2ScanCallback", DoNotGenerateAcw = true)]
    public partial interface IFlic2ScanCallback : IJavaObject
    {
        void OnDiscoveredAlreadyPairedButton(Flic2Button button);

        void OnDiscovered(string bdAddr);

        void OnConnected();

        void OnComplete(int result, int subCode, Flic2Button button);
    }
}
