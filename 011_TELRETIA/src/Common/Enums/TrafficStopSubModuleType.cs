/*
 * Numbers the three traffic stop sub-modules from 1 to 3.
 */
namespace TELRETIA.Common.Enums
{
    public enum TrafficStopSubModuleType
    {
        NewTraffic = 1,
        TrafficWatcher = 2,
        TrafficBrowse = 3
    }
}
