/*
 * Serializable per-role permission set. It holds one ReadWritePrint per module, each carrying
 * read, write, print, delete and create rights, plus a long list of Boolean flags for special
 * capabilities. The constructor fills every module property with a default ReadWritePrint whose
 * flags are all false. Callers can therefore read CanRead or call HasScreenAccess on any module
 * without a null check. The Has* flags also start false. Nothing here computes rights; every value
 * is assigned through the public setters.
 */
namespace TELRETIA.Common.Authorization
{
    using System;

    [Serializable]
    public class RolePermissions
    {
        /// <summary>
        /// Module rights. Each entry's HasScreenAccess returns false while IsInactive is set.
        /// Otherwise it returns true if any of CanRead, CanWrite, CanPrint, CanDelete or CanCreate
        /// is set.
        /// </summary>
        public ReadWritePrint ActivityReport { get; set; }

        public ReadWritePrint AfterHours { get; set; }

        public ReadWritePrint Bolo { get; set; }

        public ReadWritePrint CaseReport { get; set; }

        public ReadWritePrint Citation { get; set; }

        public ReadWritePrint Clery { get; set; }

        public ReadWritePrint Dispatch { get; set; }

        public ReadWritePrint EventShiftLog { get; set; }

        public ReadWritePrint FollowUpReport { get; set; }

        public ReadWritePrint FoundItemReport { get; set; }

        public ReadWritePrint Investigation { get; set; }

        public ReadWritePrint LostItemReport { get; set; }

        public ReadWritePrint KeyTracking { get; set; }

        public ReadWritePrint PropertyModule { get; set; }

        public ReadWritePrint ParkingPermit { get; set; }

        public ReadWritePrint TowedVehicleReport { get; set; }

        public ReadWritePrint Training { get; set; }

        public ReadWritePrint Trespass { get; set; }

        public ReadWritePrint VisitorTracking { get; set; }

        public ReadWritePrint TrafficStop { get; set; }

        public ReadWritePrint WVPReport { get; set; }

        public ReadWritePrint EmergencyResponse { get; set; }

        public ReadWritePrint Scheduling { get; set; }

        public ReadWritePrint Profiling { get; set; }

        public ReadWritePrint OnlinePermit { get; set; }

        public ReadWritePrint OnlineReporting { get; set; }

        public ReadWritePrint RiskManagement { get; set; }

        public ReadWritePrint PassDownLog { get; set; }

        public ReadWritePrint DocMan { get; set; }

        public ReadWritePrint GuardTour { get; set; }

        /// <summary>
        /// Module entry for Nibrs. The HasNibrs flag further down is a separate Boolean, and
        /// nothing here keeps the two in step.
        /// </summary>
        public ReadWritePrint Nibrs { get; set; }
        
        /// <summary>
        /// Capability flags, independent of the module entries above. Each defaults to false until
        /// set.
        /// </summary>
        public Boolean HasSupervisor { get; set; }

        public Boolean HasAdministrator { get; set; }

        public Boolean HasInvestigator { get; set; }

        public Boolean HasDispatcher { get; set; }

        public Boolean HasDispatchSupervisor { get; set; }

        public Boolean HasClery { get; set; }

        public Boolean HasHeadReviewingSupervisor { get; set; }

        public Boolean HasReviewingSupervisor { get; set; }

        public Boolean HasPropertyManager { get; set; }

        public Boolean HasPreviewAccess { get; set; }

        public Boolean HasReviewAllReports { get; set; }

        public Boolean HasGroupPrinter { get; set; }

        public Boolean HasReportCreator { get; set; }

        public Boolean HasReportReader { get; set; }

        public Boolean HasScheduleOfficer { get; set; }

        public Boolean HasScheduleSupervisor { get; set; }

        public Boolean HasScheduleAdmin { get; set; }

        public bool HasMedicalOfficer { get; set; }

        /// <summary>
        /// Retrieves a value indicating whether a group has a Clery UCR Administrator role
        /// </summary>
        public bool HasUCROfficer { get; set; }

        /// <summary>
        /// Retrieves a value indicating whether a group has a Clery Statscan Administrator
        /// </summary>
        public bool HasStatscanOfficer { get; set; }

        /// <summary>
        /// Retrives a value indicating wether a group has user rights in lost and found property module
        /// </summary>
        public bool HasLostFoundPropertyOfficer { get; set; }

        /// <summary>
        /// Retrieves a value indicating whether a group has a user is in review level
        /// </summary>
        public bool HasUserInReviewLevel { get; set; }

        /// <summary>
        /// A plain flag, unrelated in code to the RiskManagement module entry.
        /// </summary>
        public bool HasRiskManager { get; set; }

        public Boolean HasInvestigatorReviewSet { get; set; }

        public Boolean HasInvestigationsSupervisor { get; set; }

        public Boolean HasCodeRedUser { get; set; }

        public Boolean HasTalroNor360Access { get; set; }

        public Boolean HasBlertWebUser { get; set; }

        public Boolean HasBlertWebAdmin { get; set; }

        public Boolean HasPushNotifications { get; set; }

        public Boolean HasGuardTourManager { get; set; }

        public Boolean HasGuardTourUser { get; set; }

        public Boolean HasNibrs { get; set; }

        public Boolean HasCommunityWebGroupAdmin { get; set; }

        public Boolean HasPermitEditor { get; set; }

        public Boolean HasCitationAdmin { get; set; }

        public Boolean HasUserSideRecordSearches { get; set; }

        public Boolean HasUnassignedGroupReportFollowUp { get; set; }

        public Boolean HasMobileAlertListViewAccess { get; set; }

        public Boolean HasMobileAlertConfigurationAccess { get; set; }

        /// <summary>
        /// Every module property gets its own new instance, so none is null and no two modules
        /// share an object. A module property added without a line here stays null. Example: on a
        /// fresh instance, Dispatch.HasScreenAccess() is false, because IsInactive is false and all
        /// five rights are false.
        /// </summary>
        public RolePermissions()
        {
            ActivityReport = new ReadWritePrint();
            AfterHours = new ReadWritePrint();
            Bolo = new ReadWritePrint();
            CaseReport = new ReadWritePrint();
            Citation = new ReadWritePrint();
            Clery = new ReadWritePrint();
            Dispatch = new ReadWritePrint();
            EventShiftLog = new ReadWritePrint();
            FollowUpReport = new ReadWritePrint();
            FoundItemReport = new ReadWritePrint();
            Investigation = new ReadWritePrint();
            LostItemReport = new ReadWritePrint();
            KeyTracking = new ReadWritePrint();
            PropertyModule = new ReadWritePrint();
            ParkingPermit = new ReadWritePrint();
            TowedVehicleReport = new ReadWritePrint();
            Training = new ReadWritePrint();
            Trespass = new ReadWritePrint();
            VisitorTracking = new ReadWritePrint();
            TrafficStop = new ReadWritePrint();
            WVPReport = new ReadWritePrint();
            EmergencyResponse = new ReadWritePrint();
            Scheduling = new ReadWritePrint();
            Profiling = new ReadWritePrint();
            OnlinePermit = new ReadWritePrint();
            OnlineReporting = new ReadWritePrint();
            RiskManagement = new ReadWritePrint();
            PassDownLog = new ReadWritePrint();
            DocMan = new ReadWritePrint();
            GuardTour = new ReadWritePrint();
            // Order of these assignments does not matter; each is independent.
            Nibrs = new ReadWritePrint();
        }
    }
}
