using System.Diagnostics.CodeAnalysis;
using IO.Flic.Flic2libandroid;

namespace TalroNor.Mobile.Droid.Core.AlertButton
{
    /// <summary>
    /// Passes a paired alert button's events on to MainActivity, which raises them to the alert button
    /// service: a single click, a double click or a hold, and a connection.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AlertButtonListener : Flic2ButtonListener
    {
        public override void OnButtonSingleOrDoubleClickOrHold(Flic2Button button, bool wasQueued, bool lastQueued, long timestamp, bool isSingleClick, bool isDoubleClick, bool isHold)
        {
            if (isSingleClick)
            {
                MainActivity.OnAlertButtonClick(button, wasQueued, timestamp);
            }
            else if (isDoubleClick)
            {
                MainActivity.OnAlertButtonDoubleClick(button, wasQueued, timestamp);
            }
            else if (isHold)
            {
                MainActivity.OnAlertButtonHold(button, wasQueued, timestamp);
            }
        }

        public override void OnConnect(Flic2Button button)
        {
            MainActivity.OnAlertButtonDidConnect(button);
        }
    }
}
