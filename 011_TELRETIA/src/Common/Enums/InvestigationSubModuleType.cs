/*
 * Numbers the investigation sub-modules from 1 to 11; no member is 0, so a default-valued field
 * matches none of them.
 */
namespace TELRETIA.Common.Enums
{
    public enum InvestigationSubModuleType
    {
        NewInvestigation = 1,
		ToComplete = 2,
		CasesToReview = 3,
		Completed = 4,
		InvestigationReports = 5,
		MyOpenInvestigations = 6,
		MyClosedInvestigations = 7,
		InvestigationSearch = 8,
		InvestigationAlertsSetup = 9,
		InvestigationForReadOrEdit = 10,
		MyOpenOrClosedInvestigation = 11
    }
}
