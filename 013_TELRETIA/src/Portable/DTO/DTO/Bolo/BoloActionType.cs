/*
 * Read state of a bolo. Unread is 0, the enum's default value.
 */
namespace TELRETIA.Portable.DTO.DTO.Bolo
{
    public enum BoloActionType
    {
        Unread = 0,
        Read = 1
    }
}
