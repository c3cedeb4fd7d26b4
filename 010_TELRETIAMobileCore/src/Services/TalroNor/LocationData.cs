/*
 * Caches locations and their addresses offline. LoadLocationData runs the shared LoadDelta, which
 * passes server batches to SaveLocationsCache. SaveLocationsCache writes the locations and,
 * separately, the address attached to each one. The lookups read locations, full strings and
 * addresses back from that cache by id. The static CacheStatus makes load calls after a success
 * return at once.
 */
#region

using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using ResponseDTO = TELRETIA.Portable.DTO.ResponseDTO;
using TELRETIA.Dto;

#endregion

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// LocationData class.
    /// </summary>
    public class LocationData : BaseData, ILocationData
    {
        private readonly IDataClient _dataClient;

        private const string LocationUrl = "/api/locations";

        public static CacheStatus CacheStatus { get; set; }

        public LocationData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadLocationData()
        {
            // Once any load has succeeded, no later call refreshes the locations, because the
            // status is shared by every instance.
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            CacheStatus = CacheStatus.Started;

            // Try to get the latest Locations from the server.
            var status = await this.LoadDelta<HLocation>(_dataClient, LocationUrl, SaveLocationsCache);

            // A success recorded by another load while this one ran is kept.
            if (CacheStatus != CacheStatus.CompletedSuccessfully)
            {
                CacheStatus = status;
            }
        }

        /// <summary>
        /// Returns null when the id is not cached.
        /// </summary>
        public HLocation GetLocationCacheById(int locationId)
        {
            var locationGetTableQuery = _dataClient.OfflineDB.Table<HLocation>();
            var location = locationGetTableQuery.Where(l => l.Id == locationId).FirstOrDefault();

            return location;
        }

        /// <summary>
        /// Gives an empty string when the id is null, the location is not cached, or its FullString
        /// is empty or whitespace.
        /// </summary>
        public string GetLocationFullStringById(int? locationId)
        {
            var fullString = string.Empty;

            if (locationId.HasValue)
            {
                var location = _dataClient.OfflineDB.Table<HLocation>().Where(l => l.Id == locationId).FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(location?.FullString))
                {
                    fullString = location.FullString;
                }
            }

            return fullString;
        }

        public LocationAddress GetLocationAddressCacheById(int? locationId)
        {
            // Returns the first cached address whose LocationId matches, or null if none does.
            var location = _dataClient.OfflineDB.Table<LocationAddress>().Where(l => l.LocationId == locationId).FirstOrDefault();

            return location;
        }

        private void SaveLocationsCache(List<HLocation> locations)
        {
            // Locations without an address are skipped. The query is lazy, so the null-to-0
            // change, for example DirectionId null becoming 0, happens when the second
            // InsertOrReplaceAll enumerates it. That is after the locations have been written.
            var locationAddressList = locations.Where(x => x.LocationAddress != null).Select(x =>
            {
                // need to get values of DirectionId and StreetTypeId if they are null for some reason
                x.LocationAddress.DirectionId = x.LocationAddress.DirectionId.GetValueOrDefault(0);
                x.LocationAddress.StreetTypeId = x.LocationAddress.StreetTypeId.GetValueOrDefault(0);

                return x.LocationAddress;
            });

            WriteToCache(retry =>
            {
                // Locations and addresses are written in one cache write, locations first, and
                // existing rows are replaced rather than cleared.
                _dataClient.OfflineDB.InsertOrReplaceAll(locations);
                _dataClient.OfflineDB.InsertOrReplaceAll(locationAddressList);
            });
        }
    }
}
