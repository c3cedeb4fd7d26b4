/*
 * Caches location beacons offline and reads them back for beacon work. LoadLocationBeaconData
 * fetches every beacon from the server, clears the MobileLocationBeacon table, and stores each
 * result converted to a MobileLocationBeacon. The two readers query that table: one returns the
 * rows, the other the distinct proximity UUIDs. The static CacheStatus reports the last load to
 * every instance.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Mobile.Core.Models.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.GuardTour;
#endregion

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class LocationBeaconData : BaseData, ILocationBeaconData
    {
        private readonly IDataClient _dataClient;

        private const string LocationBeaconUrl = "/api/Locations/Beacons";
        

        public static CacheStatus CacheStatus { get; set; }

        public LocationBeaconData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }
               
        public async Task LoadLocationBeaconData()
        {
            CacheStatus = CacheStatus.Started;

            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<LocationBeacon>>(LocationBeaconUrl);

                // Clear the cache only after the fetch, so a failed fetch keeps the cached beacons.
                WriteToCache(() =>
                {
                    _dataClient.OfflineDB.DeleteAll<MobileLocationBeacon>();
                });

                // A null response or empty Results leaves the table empty, and the load still
                // counts as successful.
                if (response?.Results?.Count > 0)
                {
                    // Select is lazy, so the conversion runs when InsertAll enumerates it, and
                    // each run of the write callback builds new objects.
                    var models = response.Results.Select(x => new MobileLocationBeacon(x));

                    WriteToCache(retry =>
                    {
                        // On the callback run where retry is 1, the table is dropped and created
                        // anew, so the insert goes into a freshly built table.
                        if (retry == 1)
                        {
                            _dataClient.OfflineDB.DropTable<MobileLocationBeacon>();
                            _dataClient.OfflineDB.CreateTable<MobileLocationBeacon>();
                        }

                        // Deleting again inside the callback means every run of it starts from an
                        // empty table, even on a repeated attempt.
                        _dataClient.OfflineDB.DeleteAll<MobileLocationBeacon>();
                        _dataClient.OfflineDB.InsertAll(models, true);
                    });
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // A success recorded by another load in the meantime is not replaced with a
                // failure.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }

        /// <summary>
        /// Returns each proximity UUID once, as a string, in the order first seen. Two beacons
        /// sharing a UUID add one entry. On an error the error is reported to App Center Crashes,
        /// and the UUIDs gathered so far are returned, possibly none.
        /// </summary>
        public List<string> GetLocationBeaconProximityUuidsFromSQLite()
        {
            var proximityUuids = new List<string>();
            try
            {
                var locationBeacons = _dataClient.OfflineDB.Table<MobileLocationBeacon>().ToList();
                foreach (var location in locationBeacons)
                {
                    // check if proximityUid GUID already exists in the list
                    var exists = proximityUuids.Contains(location.ProximityUid.ToString());
                    if (!exists)
                    {
                        proximityUuids.Add(location.ProximityUid.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            return proximityUuids;
        }

        /// <summary>
        /// Returns all cached beacons. On an error it reports to App Center Crashes and returns an
        /// empty list rather than null.
        /// </summary>
        public List<MobileLocationBeacon> GetLocationBeaconsFromSQLite()
        {
            try
            {
                var locationBeacons = _dataClient.OfflineDB.Table<MobileLocationBeacon>().ToList();
                return locationBeacons;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            return new List<MobileLocationBeacon>();
        }
    }
}
