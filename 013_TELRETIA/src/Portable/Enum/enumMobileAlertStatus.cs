/*
 * Uses the same names and numbers as MobileAlertStatus, so casting between the two by value keeps
 * the meaning.
 */
namespace TELRETIA.Portable.Enum
{
    public enum enumMobileAlertStatus
    {
        Pending = 1,
        Claimed = 2,
        Closed = 3,
        User_Disconnected = 4,  // mobile user disconnected
        Dispatcher_Ended = 5
    }
}
