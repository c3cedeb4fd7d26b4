/*
 * Chooses which alerts to include by status: all of them, all except closed, or only closed.
 */
namespace TELRETIA.Blert.Enum
{
   public enum MobileAlertStatusFilter
    {
       All = 0,
       AllExceptClosed = 1,
       OnlyClosed = 2
    }
}
