/*
 * Adapts the shared IHudDisplay interface to AndroidHUD, drawing progress overlays and toasts on
 * whatever activity is current at the time of the call.
 */
using Common.Mobile.Core.Interfaces;
using Plugin.CurrentActivity;
using Android.App;
using AndroidHUD;

namespace TalroNor.Mobile.Droid.Core
{
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class HudDisplay : IHudDisplay
    {
        public void Show(string message, Common.Mobile.Core.Interfaces.MaskType maskType, int progress = -1)
        {
            // The mask type is cast by numeric value, so both MaskType enums must use matching
            // values; progress -1 is the default.
            AndHUD.Shared.Show(CrossCurrentActivity.Current.Activity, message, progress, (AndroidHUD.MaskType)maskType);
        }

        public void Dismiss()
        {
            AndHUD.Shared.Dismiss(CrossCurrentActivity.Current.Activity);
        }

        public void ShowToast(string message, bool showToastCentered = true, double timeoutMs = 1000)
        {
            // Converts milliseconds to seconds for TimeSpan.FromSeconds: the default 1000 gives 1
            // s, and 2500 gives 2.5 s.
            var timeout = timeoutMs / 1000;
            AndHUD.Shared.ShowToast(
                CrossCurrentActivity.Current.Activity,
                message,
                AndroidHUD.MaskType.Clear,
                System.TimeSpan.FromSeconds(timeout),
                showToastCentered);
        }
        /// <summary>
        /// Same as the overload above, but with a caller-chosen mask cast by value in place of
        /// Clear.
        /// </summary>
        public void ShowToast(string message, Common.Mobile.Core.Interfaces.MaskType maskType, bool showToastCentered = true, double timeoutMs = 1000)
        {
            var timeout = timeoutMs / 1000;
            AndHUD.Shared.ShowToast(
                CrossCurrentActivity.Current.Activity,
                message,
                (AndroidHUD.MaskType)maskType,
                System.TimeSpan.FromSeconds(timeout),
                showToastCentered);
        }
    }
}
