/*
 * User role codes, mostly from 100 to 160, grouped by feature with blank lines; None is 0, which
 * is the default for an unset role.
 */
namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Codes are grouped by feature but not strictly ordered; StatscanOfficer 121 follows
    /// UCROfficer 122, and TalroNor360 is 360. Administrator 105 and Supervisor 104 share their
    /// codes with RoleType.
    /// </summary>
    public enum UserRoleType
    {
        None = 0,
        ReportReader = 100,
        ReportCreator = 101,
        Supervisor = 104,
        Administrator = 105,
        GroupPrinter = 107,
        Dispatcher = 108,
        DispatchSupervisor = 109,
        Clery = 110,
        HeadReviewingSupervisor = 111,
        ReviewingSupervisor = 112,

        PropertyManager = 113,
        PreviewAccess = 114,
        ReviewAllReports = 115,

        ScheduleOfficer = 117,
        ScheduleAdministrator = 118,
        ScheduleSupervisor = 119,

        MedicalOfficer = 120,
        UCROfficer = 122,
        StatscanOfficer = 121,

        LostFoundPropertyEditor = 123,
        UserInReviewLevel = 124,
        RiskManager = 125,

        InvestigatorReviewSet = 126,

        DispatchMobileUser = 127,
        InvestigationsSupervisor = 128,
        CodeRedUser = 129,

        /// <summary>
        /// Sorting roles by value puts TalroNor360 last, after MobileAlertConfigurationAccess 160.
        /// </summary>
        TalroNor360=360,

        BlertWebUser = 140,
        BlertWebAdmin = 141,
        UnassignedGroupReportFollowUpPermission = 142,
        PushNotifications = 143,

        /// <summary>
        /// GuardTourManager 150 and GuardTourUser 151 are the guard tour roles.
        /// </summary>
        GuardTourManager = 150,
        GuardTourUser = 151,

        CommunityEmergencyMode = 152,

        /// <summary>
        /// Nibrs 153 equals ModuleType.Nibrs 153, but Clery is 110 here and 114 in ModuleType, so
        /// role codes and module codes do not map one-to-one.
        /// </summary>
        Nibrs = 153,
        CommunityWebGroupAdmin = 154,

        PermitEditor = 155,
        CitationAdmin = 156,
        UserSideRecordSearches = 157,
        MobileAlertButtonUser = 158,
        MobileAlertListViewAccess = 159,
        MobileAlertConfigurationAccess = 160
    }
}
