/*
 * Numeric module codes: NoModule is 1 and the rest run from 100 upward. Some are listed out of
 * order; for example, OnlinePermit 123 comes before OnlineReporting 122.
 */
namespace TELRETIA.Common.Enums
{
    public enum ModuleType
    {
        /// <summary>
        /// A default-valued ModuleType is 0, which matches no member, so NoModule has to be set
        /// explicitly.
        /// </summary>
        NoModule = 1,
        EventShiftLog = 100,
        AfterHours = 101,
        Bolo = 102,
        Citation = 103,
        Dispatch = 104,
        KeyTracking = 105,
        PropertyModule = 106,
        Training = 107,
        Trespass = 108,
        VisitorTracking = 109,
        ActivityReport = 110,
        CaseReport = 111,
        FollowUpReport = 112,
        TowedVehicleReport = 113,
        Clery = 114,
        LostItemReport = 115,
        FoundItemReport = 116,
        Investigation = 117,
        ParkingPermit = 118,
        TrafficStop = 119,
        WPVReport = 120,
        EmergencyResponse = 121,
        Scheduling = 125,
        Profiling = 126,
        OnlinePermit = 123,
        OnlineReporting = 122,
        RiskManagement = 128,
        PassDownLog = 129,
        DocMan = 130,
        /// <summary>
        /// Community jumps to 149, and the codes after it climb to 154.
        /// </summary>
        Community = 149,
        GuardTour = 150,
        DynamicForm = 151,
        Nibrs = 153,
        TalroNor360 = 154
    }
}
