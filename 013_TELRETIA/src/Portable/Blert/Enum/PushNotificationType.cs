/*
 * Kinds of push notification, numbered 1 to 4, with Other as the last one.
 */
using System;

namespace TELRETIA.Portable.Blert.Enum
{
    public enum PushNotificationType
    {
        MassNotification = 1,
        GeoFenceNotification = 2,
        ContinuedNotification = 3,
        Other = 4
    }
}
