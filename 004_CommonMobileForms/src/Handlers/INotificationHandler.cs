using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Mobile.Forms.Handlers
{
    /// <summary>
    /// Handles one kind of push notification: when it arrives, and when the user taps it.
    /// </summary>
    public interface INotificationHandler
    {
        Task OnNotificationReceivedAsync(IDictionary<string, string> notificationData);

        Task OnNotificationPressedAsync(IDictionary<string, string> notificationData);
    }
}
