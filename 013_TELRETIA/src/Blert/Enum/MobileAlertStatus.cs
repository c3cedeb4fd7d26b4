/*
 * Names the states an alert moves through. Numbering starts at 1, so the default value 0 matches
 * no named state.
 */
namespace TELRETIA.Blert.Enum
{
    public enum MobileAlertStatus
    {
        Pending = 1,
        Claimed = 2,
        Closed = 3,
        User_Disconnected = 4,  // mobile user disconnected
        Dispatcher_Ended = 5
    }
}
