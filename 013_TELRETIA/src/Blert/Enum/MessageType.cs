/*
 * Lists chat message kinds as bit flags. Each value is a distinct power of two, so kinds combine
 * with bitwise OR.
 */
using System;

namespace TELRETIA.Blert.Enum
{
    [Flags]
    public enum MessageType
    {
        Standard = 1,
        Picture = 2,
        TypingIndicatorShow = 4,
        TypingIndicatorHide = 8,
        Video = 16,
        Acknowledgement = 32,
        Disconnection = 64,
        DeviceNotification = 128
    }
}
