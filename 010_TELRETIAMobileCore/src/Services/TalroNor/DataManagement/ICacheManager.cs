/*
 * Exposes the cache state of the TalroNor data layer to callers. Boolean probes report whether
 * each cached area has started, is loading or has finished. A few calls set sync permissions,
 * create offline tables and print the statuses. Implementers also take on every member of
 * ICacheManagerBase and ICacheCompletionHandler.
 */
using Common.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.DataManagement;

namespace TELRETIA.Mobile.Core.Services.TalroNor.DataManagement
{
    public interface ICacheManager : ICacheManagerBase, ICacheCompletionHandler
    {
        bool IsModuleCacheDownloadComplete();
        bool IsModuleCacheDownloadStarted();
        bool IsGuardTourCacheDownloadComplete();
        bool IsGuardTourCacheCompletedSuccessfully();
        bool IsGuardTourCacheLoading();
        bool IsGuardTourCacheStarted();
        bool IsDailyEventCacheLoading();
        bool IsCitationCacheLoading();
        bool IsCaseReportCacheLoading();
        bool IsDispatchCallCacheLoading();
        bool IsBoloCacheLoading();
        bool IsPassDownLogCacheLoading();
        void PrintCacheStatuses();
        /// <summary>
        /// Callers that omit isItrakUser pass false.
        /// </summary>
        void SetDataSyncUserPermissions(bool isItrakUser = false);
        /// <summary>
        /// A bare call passes true for deleteExistingData.
        /// </summary>
        void CreateOfflineSyncTables(bool deleteExistingData = true);
    }
}
