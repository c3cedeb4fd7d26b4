/*
 * Identifies ten Clery submodules with consecutive values from 1 to 10, starting at
 * AddOutSideCrime.
 */
namespace TELRETIA.Common.Enums
{
    public enum ClerySubModuleType
    {
        AddOutSideCrime = 1,

        AnnualReport = 2,

        FindOutSideCrime = 3,

        LawenforementCotactLog = 4,

        CleryReview = 5,

        PublicCrimeLog = 6,

        ReportsForReview = 7,

        FireReport = 8,

        FireLog = 9,

        TimeWarningSearch = 10
    }
}
