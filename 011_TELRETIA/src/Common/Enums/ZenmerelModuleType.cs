/*
 * Numeric module identifiers with explicit, non-contiguous values, for example DailyEvent is 100
 * and MeterMaid is 157. Member order has no effect on any value.
 */
namespace TELRETIA.Common.Enums
{
    public enum ZenmerelModuleType
    {
        Citation = 109,

        DailyEvent = 100,

        GuardTour = 150,

        CaseReport = 104,

        Bolo = 106,
        
        Property = 116,

        CaseReportReportType = 103,

        BoloReportReportType = 113,

        PropertyReportType = 135,

        DailyLog = 155,

        IncidentFile = 156,

        PassDownLog = 146,

        MeterMaid = 157
    }
}
