/*
 * Numbers the five permit sub-modules from 1 to 5.
 */
namespace TELRETIA.Common.Enums
{
    public enum PermitSubModuleType
    {
        NewPermit = 1,
        PermitList = 2,
        PermitReporting = 3,
        PermitWaitingApproval = 4,
        PermitSearch = 5
    }
}
