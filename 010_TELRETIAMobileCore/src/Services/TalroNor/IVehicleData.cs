/*
 * Declares vehicle data access. It builds pull operations, pulls and reads vehicles by report id,
 * converts between the Dto vehicle and CitationVehicle, and searches vehicles and their media.
 */
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO.Vehicle;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IVehicleData : IBaseData
    {
        /// <summary>
        /// Both parameters default to null.
        /// </summary>
        PullOperation[] GetVehiclePullOperations(Type dependOn = null, string dependOnProperty = null);
        List<Vehicle> GetVehicleByReportId(Guid reportId);
        Task PullVehicle(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        /// <summary>
        /// CopyDataFromDto and CopyDataToDto convert in opposite directions between the Dto Vehicle
        /// and CitationVehicle.
        /// </summary>
        CitationVehicle CopyDataFromDto(TELRETIA.Dto.Vehicle vehicle);
        TELRETIA.Dto.Vehicle CopyDataToDto(CitationVehicle citationVehicle);
        /// <summary>
        /// Results are paged by a page number and a maximum record count.
        /// </summary>
        Task<List<CitationVehicle>> GetVehiclesWithNullMasterVehicleId(CitationVehicle vehicle, int maxRecordLimit, int page);
        Task<List<CitationVehicle>> SearchVehiclesByBarCodeAsync(string barCode);
        /// <summary>
        /// Both ids are nullable, and the result is a string.
        /// </summary>
        Task<string> GetVehicleDigitalMedia(int? vehicleId, int? masterVehicleId);
    }
}
