/*
 * Uses the same flag values as MessageType up to Disconnection. It has no member for 128,
 * DeviceNotification.
 */
using System;

namespace TELRETIA.Portable.Enum
{
    [Flags]
    public enum enumMessageType
    {
        Standard = 1,
        Picture = 2,
        TypingIndicatorShow = 4,
        TypingIndicatorHide = 8,
        Video = 16,
        Acknowledgement = 32,
        Disconnection = 64
    }
}
