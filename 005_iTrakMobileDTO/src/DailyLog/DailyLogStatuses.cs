/*
 * Status texts a daily log's Status string holds, as constants.
 */
namespace iTrak.Mobile.DTO.DailyLog
{
    public static class DailyLogStatuses
    {
        public const string Open = "Open";
        public const string Closed = "Closed";
    }
}
