using System.ComponentModel;

namespace TELRETIA.Portable.Common.Enums.Licensing
{
    /// <summary>
    /// Module Id (or Report in license terms) used by mobile license API
    /// </summary>
    [DefaultValue(ModuleReportLicenseId.None)]
    public enum ModuleReportLicenseId
    {
        /// <summary>
        /// Values are implicit from None 0 in declaration order, so inserting a member shifts every
        /// later number. Append new members at the end.
        /// </summary>
        None,
        ActivityReport,
        ActivityTracking,
        BoloReport,
        CaseReport,
        CitationReport,
        Clery,
        Community,
        Dispatch,
        DocMan,
        EmergencyResponse,
        FollowUpReport,
        FoundItemReport,
        GuardTour,
        Investigation,
        KeyTracking,
        LostItemReport,
        Nibrs,
        OCP,
        OLR,
        OPR,
        ParkingPermit,
        PassDownLog,
        Profiling,
        Property,
        RiskManagement,
        Scheduling,
        TowedVehicleReport,
        TrafficStop,
        Training,
        TrespassReport,
        VisitorCheckIn,
        WPV,
        /// <summary>
        /// This is not a valid license module. It is used by the mobile app to save details about this activity
        /// </summary>
        DailyEvent,
        /// <summary>
        /// Field Interview Report Type
        /// </summary>
		FieldInterviewReport,
        /// <summary>
        /// Smart Squad athena module type
        /// </summary>
        SmartSquad,
        //SafeRoads module type
        SafeRoadsIntegration,
        /// <summary>
        /// Personel Access Tokens. Not a module, but need to use it as it is used in Mobile message New Request API.
        /// </summary>
        PersonalAccessTokens
    }
}
