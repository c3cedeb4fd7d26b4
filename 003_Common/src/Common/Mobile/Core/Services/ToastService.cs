/*
 * Shows toasts and alerts through the Acr.UserDialogs singleton. SendToast maps the notification
 * type to a background colour and shows the upper-cased title above the message, in white text at
 * the top of the screen, for the given number of seconds. SendAlert and SendAlertAsync show a
 * single Ok button and attach the optional action when one is given.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Common.Mobile.Core.Enums;
using Xamarin.Forms;

namespace Common.Mobile.Core.Services
{
    public class ToastService : IToastService
    {
        public void SendToast(ToastNotificationType type, string title, string message, double seconds = 3)
        {
            // Green is the fallback for any type the switch does not list.
            var color = Color.Green;
            var textColor = Color.White;
            switch (type)
            {
                case ToastNotificationType.Error:
                    color = Color.FromRgb(206, 24, 24);
                    break;
                case ToastNotificationType.Info:
                    color = Color.FromRgb(42, 112, 153);
                    break;
                case ToastNotificationType.Warning:
                    color = Color.FromRgb(180, 125, 1);
                    break;
                case ToastNotificationType.Success:
                    color = Color.FromRgb(69, 145, 34);
                    break;
            }

            // Seconds become milliseconds: the default 3 gives 3000 and 1.5 gives 1500; values
            // beyond about 2,147,483 seconds make Convert.ToInt32 throw OverflowException.
            var durationInMilliseconds = Convert.ToInt32((seconds * 1000));

            // A null title throws here; title "Saved" and message "Done" show as "SAVED " followed
            // by a new line and then "Done".
            var toastConfg = new ToastConfig(title.ToUpper() + " " + Environment.NewLine + message);
            toastConfg.SetDuration(durationInMilliseconds);
            toastConfg.SetBackgroundColor((System.Drawing.Color)color);
            toastConfg.SetMessageTextColor((System.Drawing.Color)textColor);
            toastConfg.SetPosition(ToastPosition.Top);
            UserDialogs.Instance.Toast(toastConfg);
        }

        public async Task SendAlertAsync(string title, string message, Action action = null)
        {
            var alert = new AlertConfig
            {
                Message = message,
                Title = title,
                OkText = "Ok"
            };

            if (action != null)
            {
                alert.SetAction(action);
            }

            await UserDialogs.Instance.AlertAsync(alert);
        }

        public void SendAlert(string title, string message, Action action = null)
        {
            var alert = new AlertConfig
            {
                Message = message,
                Title = title,
                OkText = "Ok"
            };

            if (action != null)
            {
                alert.SetAction(action);
            }

            // Unlike the async version, this returns without waiting for the user to dismiss the
            // alert.
            UserDialogs.Instance.Alert(alert);
        }
    }
}
