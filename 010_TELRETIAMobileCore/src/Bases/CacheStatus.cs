/*
 * Progress states that BaseData's LoadDelta and TrySync report for a cache load or sync.
 */
namespace TELRETIA.Mobile.Core.Bases
{
    public enum CacheStatus
    {
        NotStarted = 0,
        Started = 1,
        CompletedSuccessfully = 2,
        CompletedFailed = 3
    }
}
