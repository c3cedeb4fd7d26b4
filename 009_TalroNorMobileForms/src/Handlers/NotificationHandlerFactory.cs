using System.Collections.Generic;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Factories;
using Common.Mobile.Forms.Handlers;
using Prirotix.Mobile.Forms.Handlers;
using TELRETIA.Portable.DTO;
using TalroNor.Mobile.Forms.Handlers.TalroNor;
using TalroNor.Mobile.Forms.Handlers.iTrak;

namespace TalroNor.Mobile.Forms.Handlers
{
    /// <summary>
    /// Picks the handler of a push message by the key that only its kind carries: a dispatch
    /// call's "callId", a BOLO's "boloTypeId", a watched-list subject's "subjectAction", a
    /// low-battery notice's id. Any other message has no handler (null).
    /// </summary>
    public class NotificationHandlerFactory : INotificationHandlerFactory
    {
        public INotificationHandler Get(IDictionary<string, string> notificationData)
        {
            if (notificationData == null)
            {
                return null;
            }

            if (HasValue(notificationData, DispatchNotificationKeys.CALLID_KEY))
            {
                return DI.Get<DispatchNotificationHandler>();
            }

            if (HasValue(notificationData, "boloTypeId"))
            {
                return DI.Get<BoloNotificationHandler>();
            }

            if (HasValue(notificationData, "subjectAction"))
            {
                return DI.Get<WatchedListNotificationHandler>();
            }

            if (notificationData.ContainsKey(LowBatteryNotificationHandler.ID))
            {
                return DI.Get<LowBatteryNotificationHandler>();
            }

            return null;
        }

        private static bool HasValue(IDictionary<string, string> notificationData, string key)
        {
            return notificationData.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value);
        }
    }
}
