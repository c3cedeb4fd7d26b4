/*
 * Matches BlertUserSeverityLevel name for name and value for value from 0 to 11. It has no device
 * notification levels, so 12 to 15 match no member here.
 */
namespace TELRETIA.Portable.Enum
{
    public enum enumBlertUserSeverityLevel
    {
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
        SystemMessageCritical = 11
    }
}
