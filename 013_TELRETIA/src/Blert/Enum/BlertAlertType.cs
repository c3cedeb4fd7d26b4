/*
 * Tells the two kinds of alert apart: mobile is 0 and silent is 1.
 */
namespace TELRETIA.Blert.Enum
{
    public enum BlertAlertType
    {
        MobileAlert = 0,
        SilentAlert = 1
    }
}
