/*
 * Pairs a sender kind with a severity. There are four blocks of four values, and each block runs
 * Normal, Information, Warning, Critical in that order.
 */
namespace TELRETIA.Blert.Enum
{
    public enum BlertUserSeverityLevel
    {
        /// <summary>
        /// Because of this layout, value / 4 gives the block and value % 4 gives the severity. For
        /// example, 14 gives block 3 and severity 2, which is DeviceNotificationWarning.
        /// </summary>
        MobileUserNormal = 0,
        MobileUserInformation = 1,
        MobileUserWarning = 2,
        MobileUserCritical = 3,
        DispatchUserNormal = 4,
        DispatchUserInformation = 5,
        DispatchUserWarning = 6,
        DispatchUserCritical = 7,
        SystemMessageNormal = 8,
        SystemMessageInformation = 9,
        SystemMessageWarning = 10,
        SystemMessageCritical = 11,
        DeviceNotificationNormal = 12,
        DeviceNotificationInformation = 13,
        DeviceNotificationWarning = 14,
        DeviceNotificationCritical = 15

    }
}
