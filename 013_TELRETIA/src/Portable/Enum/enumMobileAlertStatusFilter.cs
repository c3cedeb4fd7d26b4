/*
 * Mirrors MobileAlertStatusFilter value for value: 0 is all, 1 is all except closed, 2 is only
 * closed.
 */
namespace TELRETIA.Portable.Enum
{
    public enum enumMobileAlertStatusFilter
    {
        All = 0,
        AllExceptClosed = 1,
        OnlyClosed = 2
    }
}
