/*
 * Classifies a CacheStatus into two groups: NotStarted and Started count as loading, and
 * CompletedSuccessfully and CompletedFailed count as completed, whether the load worked or not.
 */
using TELRETIA.Mobile.Core.Bases;

namespace TELRETIA.Mobile.Core
{
    public static class CacheStatusExtensions
    {
        public static bool IsLoading(this CacheStatus cacheStatus)
        {
            // Any status outside these four returns false from both methods.
            return cacheStatus == CacheStatus.Started
                   || cacheStatus == CacheStatus.NotStarted;
        }

        public static bool IsCompleted(this CacheStatus cacheStatus)
        {
            return cacheStatus == CacheStatus.CompletedSuccessfully
                   || cacheStatus == CacheStatus.CompletedFailed;
        }
    }
}
