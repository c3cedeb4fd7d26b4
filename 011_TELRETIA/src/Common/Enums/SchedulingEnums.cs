/*
 * Scheduling sub-modules are numbered 1 to 5, and request types have sparse codes: DayOff 1,
 * OverTime 5, Swap 8.
 */
namespace TELRETIA.Common.Enums
{
    public enum SchedulingSubModuleType
    {
        Annual = 1,
        Monthly = 2,
        OfficerShift = 3,
        BasicSettings = 4,
        Approval = 5
    }

    public enum RequestTypes
    {
        DayOff = 1,
        Swap = 8,
        OverTime = 5
    }
}
