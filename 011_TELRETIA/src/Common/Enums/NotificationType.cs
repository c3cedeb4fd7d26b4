/*
 * Byte-backed notification kinds numbered from 1; 0 matches none.
 */
namespace TELRETIA.Common.Enums
{
    public enum NotificationType : byte
    {
        GuardTourAlertNotification = 1,
        AlertButtonNotification = 2
    }
}
