using System.Collections.Generic;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Factories;
using Common.Mobile.Forms.Handlers;
using Prirotix.Mobile.Forms.Handlers;
using TalroNor.Mobile.Forms.Handlers.TalroNor;
using TalroNor.Mobile.Forms.Handlers.iTrak;

namespace TalroNor.Mobile.Forms.Factories
{
    /// <summary>
    /// Picks a push notification's handler by the field its kind carries: a dispatched call's
    /// callId, a watched-list subject's subjectAction, or the low-battery notice's id.
    /// </summary>
    public class NotificationHandlerFactory : INotificationHandlerFactory
    {
        public INotificationHandler Get(IDictionary<string, string> notificationData)
        {
            if (notificationData == null)
            {
                return null;
            }

            if (notificationData.ContainsKey("callId"))
            {
                return DI.Get<DispatchNotificationHandler>();
            }

            if (notificationData.ContainsKey("subjectAction"))
            {
                return DI.Get<WatchedListNotificationHandler>();
            }

            if (notificationData.ContainsKey(LowBatteryNotificationHandler.ID))
            {
                return DI.Get<LowBatteryNotificationHandler>();
            }

            return null;
        }
    }
}
