using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Utilities;
using IO.Flic.Flic2libandroid;
using TELRETIA.Mobile.Core.Interfaces;

namespace TalroNor.Mobile.Droid.Core.AlertButton
{
    /// <summary>
    /// Ends a scan for a new alert button: a button paired by the scan gets the listener and counts as
    /// connected; either way the alert button service is told the scan stopped.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AlertButtonScanCallback : Java.Lang.Object, IFlic2ScanCallback
    {
        public void OnDiscoveredAlreadyPairedButton(Flic2Button button)
        {
        }

        public void OnDiscovered(string bdAddr)
        {
        }

        public void OnConnected()
        {
        }

        public void OnComplete(int result, int subCode, Flic2Button button)
        {
            if (result == Flic2ScanCallback.ResultSuccess && button != null)
            {
                button.AddListener(new AlertButtonListener());
                MainActivity.OnAlertButtonDidConnect(button);
            }

            DI.Get<IAlertButtonService>().OnScanStopped();
        }
    }
}
