/*
 * Codes for preset date ranges, grouped as rolling past windows, current periods and previous
 * periods, spaced five or ten apart.
 */
namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Define the quick date items
    /// </summary>
    public enum QuickDate
    {
        PastTwentyFourHours = 150,
        PastSevenDays = 155,
        PastThirtyDays = 160,
        Today = 165,
        ThisWeek = 170,
        ThisMonth = 180,
        ThisQuarter = 190,
        ThisYear = 200,
        LastWeek = 210,
        LastMonth = 220,
        LastQuarter = 240,
        LastYear = 250
    }
}
