using System.Collections.Generic;
using Common.Mobile.Forms.Handlers;

namespace Common.Mobile.Forms.Factories
{
    /// <summary>
    /// Picks the handler for a push notification's data; null when no handler takes it.
    /// </summary>
    public interface INotificationHandlerFactory
    {
        INotificationHandler Get(IDictionary<string, string> notificationData);
    }
}
