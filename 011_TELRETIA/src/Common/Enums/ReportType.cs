namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// ActivityReport and FieldInterviewReport both equal 104, so converting 104 to a name yields
    /// only one of them, and a switch cannot hold a case for each.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Daily Event Log
        /// </summary>
	    DailyEvent = 100,

        /// <summary>
        /// Shift Information
        /// </summary>
        ShiftInformation = 101,

        /// <summary>
        /// Case Report
        /// </summary>
        CaseReport = 103,

        /// <summary>
        /// Activity Report
        /// </summary>
		ActivityReport = 104,

        /// <summary>
        /// Field Interview Report
        /// </summary>
		FieldInterviewReport = 104,

		/// <summary>
        /// Towed Vehicle Report
        /// </summary>
		TowedVehicleReport = 108,

		/// <summary>
        /// Trespass Request Report
        /// </summary>
		TrespassReport = 109,

		/// <summary>
        /// Lost Item Report
        /// </summary>
		LostItemReport = 110,

	    /// <summary>
        /// Citation Report
        /// </summary>
		CitationReport = 111,

        /// <summary>
        /// BOLO Report
        /// </summary>
	    BoloReport = 113,

        /// <summary>
        /// False Alarm Report
        /// </summary>
	    FalseAlarmReport = 114,

        /// <summary>
        /// Fire Incident Report
        /// </summary>
	    FireReport = 115,

        /// <summary>
        /// Retail Theft Report
        /// </summary>
        RetailTheftReport = 121,

        /// <summary>
        /// Follow Up 
        /// </summary>
	    FollowUpReport = 124,

        /// <summary>
        /// Slip and Fall Report
        /// </summary>
	    SlipAndFallReport = 126,

        /// <summary>
        /// Key Authorization Form
        /// </summary>
        KeyAuthorizationForm = 128,

        /// <summary>
        /// Key Disbursal Form
        /// </summary>
        KeyDisbursementForm = 129,

        /// <summary>
        /// Key Location People Search
        /// </summary>
        KeyLocationPeopleSearch = 130,

        /// <summary>
        ///  Key Location Details Search
        /// </summary>
        KeyLocationDetailsSearch = 131,

        /// <summary>
        /// Key Authorizer Detail Search
        /// </summary>
        KeyRingForm = 133,

        /// <summary>
        /// Key Person Detail Search
        /// </summary>
        KeyRingOutstandingKeys = 134,

        /// <summary>
        /// Item Property Report
        /// </summary>
        Property = 135,

        /// <summary>
        /// Visitor Information Form
        /// </summary>
        VisitorInfo = 136,

	    /// <summary>
        /// After Hours Login Log Report
        /// </summary>
        AfterHoursLogin = 137,

        /// <summary>
        /// Group Shift Narrative Report
        /// </summary>
	    GroupShiftNarrative = 138,

        /// <summary>
        ///  Training Attendance
        /// </summary>
        TrainingReport = 139,

        /// <summary>
        /// Found Item Report
        /// </summary>
		FoundItemReport = 140,

	    /// <summary>
	    /// These three members carry no summary. PropertySearch is 146, so 144 and 145 are unused
	    /// here.
	    /// </summary>
	    PropertyManager         = 142,
        PropertyRelease         = 143,
        PropertySearch          = 146,

        /// <summary>
        /// Used for Data imports
        /// </summary>
        DataImportReport        = 147,

        /// <summary>
        /// Used for Clery Reporting
        /// </summary>
        Clery                   = 148,

        /// <summary>
        /// Values run from 149 upward with gaps at 154, 155, 158 and 173 to 175, some of which are
        /// defined further down.
        /// </summary>
        DispatchCallReport      = 149,
        ShiftQuestions          = 150,
        ShiftInformationEdit    = 151,
        CleryOutsideCrime       = 152,
        CleryAgencyLog          = 153,
        ParkingPermit           = 156,
        Investigation           = 157,
        WPV                     = 159,
        EmergencyResponse       = 160,
        Complaints              = 161,
        AnnualCalendar          = 162,
        MonthlyCalendar         = 163,
        WeeklyCalendar          = 164,
        SchedulingOfficer       = 165,
        RequestAndApprove       = 166,
        BasicSettings           = 167,
        NewInvestigation        = 168,
        ToComplete              = 169,
        CasesToReview           = 170,
        Completed               = 171,
        InvestigationReports    = 172,
        Profiling               = 176,
        PropertyInventory       = 177,
        InvestigationAlertsSetup = 178,
        /// <summary>
        /// To be used when no particular report type is needed, but it is needed to refer to all reports
        /// It is not a valid option in the enterprise database.
        /// </summary>
        AllReportTypes = 999,
        /// <summary>
        /// The members below are placeholder names for raw codes, among them 122, 123 and 173 to
        /// 175, which fill gaps in the ranges above.
        /// </summary>
        ReportType9992 = 9992,
        ReportType9993 = 9993,
        ReportType9994 = 9994,
        ReportType9995 = 9995,
        ReportType9996 = 9996,
        ReportType9997 = 9997,
        ReportType9998 = 9998,
        ReportType9999 = 9999,
        ReportType173 = 173,
        ReportType174 = 174,
        ReportType175 = 175,
        ReportType122 = 122,
        ReportType123 = 123
    }    
}
