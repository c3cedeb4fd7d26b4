// Stand-in for the Flic2 alert-button library's Android binding, which is not served: the manager,
// buttons, button listener and scan callback that 008 calls. A device: this one has no Bluetooth radio,
// so no button is paired, and a scan ends, on the manager's handler, having found no new button.
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace IO.Flic.Flic2libandroid
{
    [Register("io/flic/flic2libandroid/Flic2Manager", DoNotGenerateAcw = true)]
    public partial class Flic2Manager : Java.Lang.Object
    {
        private static Flic2Manager _instance;
        private readonly Handler _handler;
        private IFlic2ScanCallback _scan;

        private Flic2Manager(Handler handler)
        {
            _handler = handler;
        }

        /// <summary>
        /// The paired buttons.
        /// </summary>
        public IList<Flic2Button> Buttons { get; } = new List<Flic2Button>();

        public static Flic2Manager InitAndGetInstance(Context context, Handler handler)
        {
            return _instance ?? (_instance = new Flic2Manager(handler));
        }

        public void ForgetButton(Flic2Button button)
        {
            Buttons.Remove(button);
        }

        public void StartScan(IFlic2ScanCallback callback)
        {
            _scan = callback;
            _handler.Post(() =>
            {
                if (_scan != callback)
                    return;
                _scan = null;
                callback.OnComplete(Flic2ScanCallback.ResultFailedNoNewButtonsFound, 0, null);
            });
        }

        public void StopScan()
        {
            _scan = null;
        }
    }

    [Register("io/flic/flic2libandroid/Flic2Button", DoNotGenerateAcw = true)]
    public partial class Flic2Button : Java.Lang.Object
    {
        private readonly List<Flic2ButtonListener> _listeners = new List<Flic2ButtonListener>();

        internal Flic2Button(string bdAddr)
        {
            BdAddr = bdAddr;
        }

        public string BdAddr { get; }

        public string Name { get; set; }

        public void Connect()
        {
        }

        public void DisconnectOrAbortPendingConnection()
        {
        }

        public void AddListener(Flic2ButtonListener listener) => _listeners.Add(listener);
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
