/*
 * Investigator status in a review set, numbered 1 to 3: New, InProgress, Ready.
 */
namespace TELRETIA.Common.Enums
{
    public enum ReviewSetInvestigatorStatus
    {
        New = 1,
        InProgress = 2,
        Ready = 3
    }
}
