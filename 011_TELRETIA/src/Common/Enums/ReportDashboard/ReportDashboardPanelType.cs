/*
 * Layout of a report dashboard panel: grid or tabbed, numbered from 1.
 */
namespace TELRETIA.Common.Enums.ReportDashboard
{
    public enum ReportDashboardPanelType
    {
        Grid = 1,
        Tabbed = 2
    }
}
