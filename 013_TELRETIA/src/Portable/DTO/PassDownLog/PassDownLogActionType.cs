/*
 * Read state of a pass-down log entry: 0 is unread and 1 is read.
 */
namespace TELRETIA.Portable.DTO.PassDownLog
{
    public enum PassDownLogActionType
    {
        Unread = 0,
        Read = 1
    }
}
