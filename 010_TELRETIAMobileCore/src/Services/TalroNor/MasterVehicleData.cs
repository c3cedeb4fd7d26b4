/*
 * Searches vehicles for citations by combining a server master vehicle search with vehicles from
 * IVehicleData that have no master vehicle id. The search criteria are copied into a MasterVehicle
 * DTO and sent with a record limit and page. The local query runs at the same time. Server results
 * are turned back into CitationVehicle objects, with display names for plate type, color, style
 * and make looked up in the dictionaries. These are listed first, followed by the vehicles without
 * a master vehicle id.
 */
#region

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;

#endregion

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class MasterVehicleData : BaseData, IMasterVehicleData
    {
        private readonly IDataClient _dataClient;
        private readonly IDictionaryData _dictionaries;
        private readonly IVehicleData _vehicleData;

        private const string MasterVehicleUrl = "/api/MasterVehicle/";

        public MasterVehicleData(IDataClient dataClient, IDictionaryData dictionaries, IVehicleData vehicleData)
        {
            _dataClient = dataClient;
            _dictionaries = dictionaries;
            _vehicleData = vehicleData;
        }

        /// <summary>
        /// Returns null when vehicle is null or either source fails. Otherwise it returns a list,
        /// possibly empty. Both sources get the same limit and page, and their results are joined
        /// without trimming.
        /// </summary>
        public async Task<List<CitationVehicle>> GetMasterVehiclesByVehicleSearchOptions(CitationVehicle vehicle, int maxRecordLimit, int page)
        {
            if (vehicle == null)
            {
                return null;
            }

            var requestDto = new MasterVehicleRequest
            {
                MasterVehicle = MapDataToDto(vehicle),
                MaxRecordLimit = maxRecordLimit,
                Page = page
            };

            try
            {
                // Both tasks start before anything is awaited, so the server request and the
                // vehicle query run at the same time.
                var masterVehicleTask = _dataClient.GetAsync<ResponseDTO<MasterVehicle>, MasterVehicleRequest>(requestDto, MasterVehicleUrl);
                var vehicleTask = _vehicleData.GetVehiclesWithNullMasterVehicleId(vehicle, maxRecordLimit, page);

                // If either task faults, the exception reaches the catch and the method returns
                // null, dropping any results from the other task.
                await Task.WhenAll( masterVehicleTask, vehicleTask);

                // Both tasks have finished by now, so Result does not block.
                var response = masterVehicleTask.Result;
                var vehiclesWithNullMasterVehicleIds = vehicleTask.Result;

                var combinedList = new List<CitationVehicle>();

                if (response.Results?.Count > 0)
                {
                    // A null or empty Results contributes nothing, while the other vehicles are
                    // still added.
                    combinedList.AddRange(response.Results.Select(MapDtoToData));
                }

                if (vehiclesWithNullMasterVehicleIds != null && vehiclesWithNullMasterVehicleIds.Count > 0)
                {
                    combinedList.AddRange(vehiclesWithNullMasterVehicleIds);
                }

                return combinedList;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return null;
        }

        /// <summary>
        /// Copies the search fields one to one. The vehicle's Id goes into the DTO's Id, whereas
        /// MapDtoToData puts the DTO's Id into MasterVehicleId.
        /// </summary>
        private MasterVehicle MapDataToDto(CitationVehicle vehicle)
        {
            var dtoMasterVehicle = new MasterVehicle()
            {
                IsInactive = vehicle.IsInactive,
                Id = vehicle.Id,
                EntityId = vehicle.EntityId,
                Plate = vehicle.Plate,
                PlateState = vehicle.PlateState,
                PlateExpiration = vehicle.PlateExpiration,
                PlateTypeId = vehicle.PlateTypeId,
                Vin = vehicle.Vin,
                RecordDate = vehicle.RecordDate,
                Recorder = vehicle.Recorder,
                VehicleYear = vehicle.VehicleYear,
                Model = vehicle.Model,
                VehicleColorId = vehicle.VehicleColorId,
                VehicleStyleId = vehicle.VehicleStyleId,
                VehicleMakeId = vehicle.VehicleMakeId,
                ExpiryDate = vehicle.ExpiryDate,
                InsuranceCompany = vehicle.InsuranceCompany,
                InsurancePolicyNumber = vehicle.InsurancePolicyNumber,
                PermitNumber = vehicle.PermitNumber,
                Note = vehicle.Note
            };

            return dtoMasterVehicle;
        }

        /// <summary>
        /// Builds a CitationVehicle whose Id is the first child vehicle's id and whose
        /// MasterVehicleId is the DTO's Id. Permit numbers are gathered from every child, skipping
        /// null lists. For example, children with ["A1"] and ["B2", "B3"] give PermitNumbers A1,
        /// B2, B3 and PermitNumbersCache "A1\nB2\nB3". With no children, Id stays null and the
        /// cache string is empty.
        /// </summary>
        private CitationVehicle MapDtoToData(MasterVehicle dtoMasterVehicle)
        {
            int? vehicleId = null;
            var permitNumbers = new List<string>();

            if (dtoMasterVehicle.vehicles != null && dtoMasterVehicle.vehicles.Count > 0)
            {
                vehicleId = dtoMasterVehicle.vehicles[0].Id;

                dtoMasterVehicle.vehicles.Where(v => v.PermitNumbers != null).ToList().ForEach(v => { permitNumbers.AddRange(v.PermitNumbers); });
            }

            var citationVehicle = new CitationVehicle()
            {
                IsInactive = dtoMasterVehicle.IsInactive,
                Id = vehicleId,
                MasterVehicleId = dtoMasterVehicle.Id,
                EntityId = dtoMasterVehicle.EntityId,
                Plate = dtoMasterVehicle.Plate,
                PlateState = dtoMasterVehicle.PlateState,
                PlateExpiration = dtoMasterVehicle.PlateExpiration,
                PlateTypeId = dtoMasterVehicle.PlateTypeId,
                Vin = dtoMasterVehicle.Vin,
                RecordDate = dtoMasterVehicle.RecordDate,
                Recorder = dtoMasterVehicle.Recorder,
                VehicleYear = dtoMasterVehicle.VehicleYear,
                Model = dtoMasterVehicle.Model,
                VehicleColorId = dtoMasterVehicle.VehicleColorId,
                VehicleStyleId = dtoMasterVehicle.VehicleStyleId,
                VehicleMakeId = dtoMasterVehicle.VehicleMakeId,
                ExpiryDate = dtoMasterVehicle.ExpiryDate,
                InsuranceCompany = dtoMasterVehicle.InsuranceCompany,
                InsurancePolicyNumber = dtoMasterVehicle.InsurancePolicyNumber,
                PermitNumber = dtoMasterVehicle.PermitNumber,
                Note = dtoMasterVehicle.Note,
                PermitNumbers = permitNumbers,
                PermitNumbersCache = string.Join("\n", permitNumbers)
            };

            // Each display name is looked up only when its id has a value, using the dictionary
            // name given as a string. A missing id leaves that name unset.
            if (citationVehicle.PlateTypeId.HasValue)
            {
                var plateType = _dictionaries.GetDictionaryValueFromId(citationVehicle.PlateTypeId, citationVehicle.GroupId, "PlateType");
                citationVehicle.PlateType = plateType;
            }

            if (citationVehicle.VehicleColorId.HasValue)
            {
                var vehicleColor = _dictionaries.GetDictionaryValueFromId(citationVehicle.VehicleColorId, citationVehicle.GroupId, "C_VehicleColor");
                citationVehicle.VehicleColor = vehicleColor;
            }

            if (citationVehicle.VehicleStyleId.HasValue)
            {
                var vehicleStyle = _dictionaries.GetDictionaryValueFromId(citationVehicle.VehicleStyleId, citationVehicle.GroupId, "VehicleStyle");
                citationVehicle.VehicleStyle = vehicleStyle;
            }

            if (citationVehicle.VehicleMakeId.HasValue)
            {
                var vehicleMake = _dictionaries.GetDictionaryValueFromId(citationVehicle.VehicleMakeId, citationVehicle.GroupId, "VehicleMake");
                citationVehicle.VehicleMake = vehicleMake;
            }

            return citationVehicle;
        }
        
    }
}
