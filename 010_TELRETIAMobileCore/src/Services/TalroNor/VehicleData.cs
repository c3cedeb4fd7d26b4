/*
 * Moves vehicle records between the offline sync store, the web API and the citation screen model.
 * A pull fetches Vehicle rows by report id, then VehicleDigitalMedia rows by vehicle id, so the
 * media step needs the vehicles already in the local table. The two PullOperation builders define
 * the filters both for the direct pull and for the list handed to a caller's sync run. The copy
 * methods translate between CitationVehicle and the Vehicle DTO, and the search methods query the
 * API and map every result through CopyDataFromDto.
 */
using Common.Mobile.Core.Utilities;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Dto;
using System;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Vehicle;
using TELRETIA.Mobile.Core.Bases;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Melberel.DataSync.Client;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class VehicleData : BaseData, IVehicleData
    {
        readonly IDataClient _dataClient;
        readonly ICacheManager _cacheManager;
        readonly IDigitalMediaData _digitalMediaData;
        readonly IDictionaryData _dictionaries;

        /// <summary>
        /// Base route for the request-object search in GetVehiclesWithNullMasterVehicleId.
        /// </summary>
        public const string VehicleUrl = "/api/Vehicle/";

        public VehicleData(IDataClient dataClient,
                           ICacheManager cacheManager,
                           IDigitalMediaData digitalMediaData,
                           IDictionaryData dictionaries)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _digitalMediaData = digitalMediaData;
            _dictionaries = dictionaries;
        }

        public List<Portable.DTO.Vehicle.Vehicle> GetVehicleByReportId(Guid reportId)
        {
            // Reads only the local sync table without pulling, so the result reflects whatever
            // rows are already stored.
            return _cacheManager.GetOfflineSyncTable<Portable.DTO.Vehicle.Vehicle>()
                .Where(p => p.ReportId == reportId)
                .ToList();
        }

        public PullOperation[] GetVehiclePullOperations(Type dependOn = null, string dependOnProperty = null)
        {
            // Vehicle comes first because the media operation declares its dependency on Vehicle
            // through VehicleId; the vehicle operation takes its dependency from the caller.
            return new[]
            {
                GetVehiclePullOperation(dependOn, dependOnProperty),
                GetVehicleDigitalMediaPullOperation(),
            };
        }

        /// <summary>
        /// Pull Vehicle and VehicleDigitalMedia in their order
        /// </summary>
        public async Task PullVehicle(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
        {
            // A null or empty list returns at once, so no query with an empty in-list is ever
            // built.
            if (reportIdList == null || reportIdList.Count <= 0)
            {
                return;
            }

            var vehiclePullOperation = GetVehiclePullOperation();
            // The report ids fill the {0} slot of the vehicle filter through the fk_Report
            // in-operator replacement.
            var query = vehiclePullOperation.CreateSyncQueryOptions(reportIdList.Cast<object>());
            try
            {
                Melberel.DataSync.Client.IDataSyncTable<Portable.DTO.Vehicle.Vehicle> vehicleTable =  _cacheManager.GetOfflineSyncTable<Portable.DTO.Vehicle.Vehicle>();
                await vehicleTable.PullAsync(syncKey, query, shouldIgnoreDelta);

                // Ids are read from the whole local Vehicle table after the pull, not only from
                // rows matching reportIdList, so media is pulled for every stored vehicle. An
                // empty table means no media pull at all.
                var vehicleIdList = await vehicleTable.Select(p => p.VehicleId).ToListAsync();
                if (vehicleIdList.Count > 0)
                {
                    await PullVehicleDigitalMedia(syncKey, vehicleIdList, shouldIgnoreDelta);
                }
            }
            catch (System.Exception ex)
            {
                // The log records the filter expression of the failing query, and the rethrow
                // passes the failure on to the caller. A media failure is logged twice: first in
                // PullVehicleDigitalMedia, then again here.
                Logger.Log(new System.Exception($"Error pulling data from VehicleTable, expression: '{query.FilterExpression}'", ex));
                throw;
            }
        }

        private async Task PullVehicleDigitalMedia(string syncKey, List<int> vehicleIdList, bool shouldIgnoreDelta = false)
        {
            var vehicleDigitalMediaPullOperation = GetVehicleDigitalMediaPullOperation();
            // Vehicle ids fill the {0} slot through the ParentId replacement, which declares its
            // values as string even though the ids are ints.
            var query = vehicleDigitalMediaPullOperation.CreateSyncQueryOptions(vehicleIdList.Cast<object>());
            try
            {
                Melberel.DataSync.Client.IDataSyncTable<Portable.DTO.Vehicle.VehicleDigitalMedia> table = _cacheManager.GetOfflineSyncTable<Portable.DTO.Vehicle.VehicleDigitalMedia>();
                await table.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (System.Exception ex)
            {
                Logger.Log(new System.Exception($"Error pulling data from VehicleDigitalMediaTable, expression: '{query.FilterExpression}'", ex));
                throw;
            }
        }

        public TELRETIA.Dto.Vehicle CopyDataToDto(CitationVehicle citationVehicle)
        {
            // Field-by-field copy for the API; thumbnail is set from the screen's digitalMedia
            // here and may be cleared below.
            var dtoVehicle = new TELRETIA.Dto.Vehicle
            {
                IsInactive = citationVehicle.IsInactive,
                Id = citationVehicle.Id,
                EntityId = citationVehicle.EntityId,
                GroupId = citationVehicle.GroupId,
                Plate = citationVehicle.Plate,
                PlateState = citationVehicle.PlateState,
                PlateExpiration = citationVehicle.PlateExpiration,
                PlateTypeId = citationVehicle.PlateTypeId,
                Vin = citationVehicle.Vin,
                ReportId = citationVehicle.ReportId,
                MasterVehicleId = citationVehicle.MasterVehicleId,
                RecordDate = citationVehicle.RecordDate,

                VehicleYear = citationVehicle.VehicleYear,
                Model = citationVehicle.Model,
                VehicleColorId = citationVehicle.VehicleColorId,
                VehicleStyleId = citationVehicle.VehicleStyleId,
                VehicleMakeId = citationVehicle.VehicleMakeId,
                ExpiryDate = citationVehicle.ExpiryDate,
                InsuranceCompany = citationVehicle.InsuranceCompany,
                InsurancePolicyNumber = citationVehicle.InsurancePolicyNumber,
                PermitNumber = citationVehicle.PermitNumber,
                Note = citationVehicle.Note,
                IsVehicleTowed = citationVehicle.IsVehicleTowed,
                thumbnail = citationVehicle.digitalMedia,
            };

            if (citationVehicle.PermitNumbersCache != null)
            {
                // PermitNumbersCache holds the list joined by newlines, as built in
                // CopyDataFromDto, and splitting restores the entries.
                dtoVehicle.PermitNumbers = citationVehicle.PermitNumbersCache.Split('\n').ToList();
            }
            // The null check covers a null cache, which leaves PermitNumbers null. Remove drops
            // only the first empty string: A, newline, newline, B splits to A, empty, B and ends
            // as A, B, while A followed by two newlines keeps one empty entry.
            dtoVehicle.PermitNumbers?.Remove(string.Empty);

            if (!citationVehicle.DigitalMediaHasBeenChanged)
            {
                // Unchanged media is left off the DTO, so requests built from it, such as in
                // GetVehiclesWithNullMasterVehicleId, carry an image only after it changed.
                dtoVehicle.thumbnail = null;
            }

            dtoVehicle.VehicleTowInformation = citationVehicle.VehicleTowInformation;
            return dtoVehicle;
        }

        public CitationVehicle CopyDataFromDto(TELRETIA.Dto.Vehicle vehicle)
        {
            // PermitNumbers is also joined with newlines into PermitNumbersCache so that
            // CopyDataToDto can split it back; a null list leaves the cache null. The thumbnail is
            // not copied in this direction.
            var citationVehicle = new CitationVehicle
            {
                IsInactive = vehicle.IsInactive,
                Id = vehicle.Id,
                EntityId = vehicle.EntityId,
                GroupId = vehicle.GroupId,
                Plate = vehicle.Plate,
                PlateState = vehicle.PlateState,
                PlateExpiration = vehicle.PlateExpiration,
                PlateTypeId = vehicle.PlateTypeId,
                Vin = vehicle.Vin,
                ReportId = vehicle.ReportId,
                MasterVehicleId = vehicle.MasterVehicleId,
                RecordDate = vehicle.RecordDate,

                VehicleYear = vehicle.VehicleYear,
                Model = vehicle.Model,
                VehicleColorId = vehicle.VehicleColorId,
                VehicleStyleId = vehicle.VehicleStyleId,
                VehicleMakeId = vehicle.VehicleMakeId,
                ExpiryDate = vehicle.ExpiryDate,
                InsuranceCompany = vehicle.InsuranceCompany,
                InsurancePolicyNumber = vehicle.InsurancePolicyNumber,
                PermitNumber = vehicle.PermitNumber,
                Note = vehicle.Note,
                IsVehicleTowed = vehicle.IsVehicleTowed,
                PermitNumbers = vehicle.PermitNumbers,
                PermitNumbersCache = vehicle.PermitNumbers == null ? null : string.Join("\n", vehicle.PermitNumbers),
            };
            citationVehicle.VehicleTowInformation = vehicle.VehicleTowInformation;
            // Each display name is resolved from its id within the vehicle's group, using the
            // dictionary named in the call.
            citationVehicle.PlateType = _dictionaries.GetDictionaryValueFromId(vehicle.PlateTypeId, vehicle.GroupId, "PlateType");
            citationVehicle.VehicleColor = _dictionaries.GetDictionaryValueFromId(vehicle.VehicleColorId, vehicle.GroupId, "C_VehicleColor");
            citationVehicle.VehicleStyle = _dictionaries.GetDictionaryValueFromId(vehicle.VehicleStyleId, vehicle.GroupId, "VehicleStyle");
            citationVehicle.VehicleMake = _dictionaries.GetDictionaryValueFromId(vehicle.VehicleMakeId, vehicle.GroupId, "VehicleMake");
            return citationVehicle;
        }

        public async Task<List<CitationVehicle>> SearchVehiclesByBarCodeAsync(string barCode)
        {
            List<CitationVehicle> returnValues = new List<CitationVehicle>();
            try
            {
                // Blank input and any logged failure both return an empty list, so an empty result
                // means either no match or an error.
                if (string.IsNullOrWhiteSpace(barCode)) return returnValues;

                string url = $"/api/vehicle/?groupId=-1&BarCode={barCode}";

                ResponseDTO<TELRETIA.Dto.Vehicle> response = await _dataClient.GetAsync<ResponseDTO<TELRETIA.Dto.Vehicle>>(url, true);
                
                if (response.Results != null)
                {
                    // Mapping through CopyDataFromDto also resolves the dictionary display names
                    // for each result.
                    returnValues.AddRange(response.Results.Select(CopyDataFromDto).ToList());
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return returnValues;
        }

        public async Task<List<CitationVehicle>> GetVehiclesWithNullMasterVehicleId(CitationVehicle vehicle, int maxRecordLimit, int page)
        {
            // Unlike the barcode search, this returns null both for a null vehicle and after a
            // logged exception. It returns an empty list when the request succeeds with no
            // results.
            if (vehicle == null)
                return null;
            try
            {
                // The vehicle passes through CopyDataToDto, so its image goes along only if it
                // changed; MaxRecordLimit and Page carry the caller's paging unchanged.
                VehicleRequest request = new VehicleRequest
                {
                    Vehicle = CopyDataToDto(vehicle),
                    IsSearchNullMasterVehicleId = true,
                    MaxRecordLimit = maxRecordLimit,
                    Page = page,
                };

                var response = await _dataClient.GetAsync<ResponseDTO<TELRETIA.Dto.Vehicle>, VehicleRequest>(request, VehicleData.VehicleUrl);

                List<CitationVehicle> returnedValues = new List<CitationVehicle>();
                if (response?.Results?.Count > 0)
                {
                    returnedValues.AddRange(response.Results.Select(CopyDataFromDto).ToList());
                }

                return returnedValues;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return null;
        }

        public async Task<string> GetVehicleDigitalMedia(int? vehicleId, int? masterVehicleId)
        {
            string vehicleImage = string.Empty;
            // The lifted comparison vehicleId > 0 is false for null, so a missing id goes straight
            // to the master vehicle check.
            if (vehicleId > 0)
            {
                var digitalMediaForVehicleId = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(vehicleId.ToString(), -1, (int)TELRETIA.Common.Enums.ItemType.Vehicle);
                if (digitalMediaForVehicleId != null)
                {
                    vehicleImage = digitalMediaForVehicleId.DigitalMediaData;
                }
            }

            // The master vehicle's media is the fallback, used only when the vehicle's own
            // thumbnail is missing or blank. If neither path finds a media object, the result
            // stays an empty string.
            if (string.IsNullOrWhiteSpace(vehicleImage) && masterVehicleId > 0)
            {
                var digitalMediaForMasterVehicleId = await _digitalMediaData.GetDigitalMediaForVehicleAsync(masterVehicleId.Value, -1);
                if (digitalMediaForMasterVehicleId != null)
                {
                    vehicleImage = digitalMediaForMasterVehicleId.DigitalMediaData;
                }
            }

            return vehicleImage;
        }

        private PullOperation GetVehiclePullOperation(Type dependOn = null, string dependOnProperty = null)
        {
            // The doubled braces leave a literal {0} in FilterExpression, which the fk_Report
            // in-operator replacement fills with report Guids; inactive vehicles are excluded.
            return new PullOperation
            {
                DataType = typeof(Portable.DTO.Vehicle.Vehicle),
                FilterExpression = $"({{0}}) and IsInactive = False",
                FilterReplacement = new InOperatorFilterReplacement("fk_Report", typeof(Guid)),
                DependOn = dependOn,
                DependOnProperty = dependOnProperty,
            };
        }

        private PullOperation GetVehicleDigitalMediaPullOperation()
        {
            // Names Vehicle and its VehicleId as the source this operation depends on, and filters
            // ParentId with an in-list; inactive media is excluded.
            return new PullOperation
            {
                DataType = typeof(Portable.DTO.Vehicle.VehicleDigitalMedia),
                FilterExpression = $"({{0}}) and IsInactive = False",
                DependOn = typeof(Portable.DTO.Vehicle.Vehicle),
                DependOnProperty = "VehicleId",
                FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string)),
            };
        }
    }
}
