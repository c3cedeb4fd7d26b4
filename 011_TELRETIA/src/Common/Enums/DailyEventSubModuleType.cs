/*
 * Identifies six daily-event submodules with consecutive values from 1 to 6.
 */
namespace TELRETIA.Common.Enums
{
    public enum DailyEventSubModuleType
    {
        AddDailyEvent = 1,

        AddShift = 2,

		AddSupervisorEntry = 3,

        BrowseSearchEvents = 4,

        EditMyShiftInfo = 5,

        PrintMyShiftInfo = 6
    }
}
