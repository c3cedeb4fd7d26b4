/*
 * Exposes the cache state of the iTrak data layer: loading and success probes per area, including
 * guard tour, user data and the watched list. It also covers sync permission setup, offline table
 * creation and access to digital media sync tables. Implementers also take on every member of
 * ICacheManagerBase and ICacheCompletionHandler.
 */
using Common.Mobile.Core.Services.DataManagement;
using iTrak.Mobile.DTO;
using Melberel.DataSync.Client;
using TELRETIA.Mobile.Core.Services.DataManagement;
using System;

namespace TELRETIA.Mobile.Core.Services.iTrak.DataManagement
{
    public interface ICacheManager : ICacheManagerBase, ICacheCompletionHandler
    {
        bool IsCacheLoading();
        bool IsDailyLogCacheLoading();
        bool IsIncidentFileCacheLoading();
        void SetDataSyncUserPermissions();
        /// <summary>
        /// A bare call passes true for deleteExistingData.
        /// </summary>
        void CreateOfflineSyncTables(bool deleteExistingData = true);
        /// <summary>
        /// The table is chosen by a runtime Type, and the returned table holds DigitalMediaBase
        /// items.
        /// </summary>
        IDataSyncTable<DigitalMediaBase> GetDigitalMediaOfflineSyncTable(Type tableType);

        /// <summary>
        /// HasGuardTour has a setter, while the watched-list flags below are read-only.
        /// </summary>
        bool HasGuardTour { get; set; }
        bool IsGuardTourCacheCompletedSuccessfully();
        bool IsGuardTourCacheLoading();

        bool HasWatchedListNotifications { get; }
        bool HasWatchedListLicense { get; }
        bool IsUserDataCacheCompletedSuccessfully();
        bool IsWatchedListCacheLoading();
    }
}
