// Stand-in for the AndroidHUD package, which is not served: the progress overlay and toasts that 008's
// HudDisplay shows. Headless: nothing is drawn; the overlay's status stays until dismissed, and a toast's
// message until its time is up.
using System;
using System.Threading.Tasks;
using Android.Content;

namespace AndroidHUD
{
    public enum MaskType
    {
        None = 1,
        Clear = 2,
        Black = 3,
    }

    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        /// <summary>
        /// The status or toast message shown, or null.
        /// </summary>
        public string CurrentStatus { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black)
        {
            CurrentStatus = status;
        }

        public void ShowToast(Context context, string status, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, bool centered = true)
        {
            CurrentStatus = status;
            Task.Delay(timeout ?? TimeSpan.FromSeconds(1)).ContinueWith(t =>
            {
                if (CurrentStatus == status)
                    CurrentStatus = null;
            });
        }

        public void Dismiss(Context context = null)
        {
            CurrentStatus = null;
        }
    }
}
