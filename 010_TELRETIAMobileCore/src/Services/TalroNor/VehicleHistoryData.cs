/*
 * Fetches a master vehicle's history records from the web API.
 */
using TELRETIA.Portable.DTO;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Common.Mobile.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{

    public class VehicleHistoryData : BaseData, IVehicleHistoryData
    {
        /// <summary>
        /// Resolved from the DI container when the object is created, not passed in through a
        /// constructor.
        /// </summary>
        readonly IDataClient _dataClient = DI.Get<IDataClient>();


        public async Task<List<VehicleHistory>> GetVehicleHistoryByVehicleId(int? masterVehicleId)
        {
            // A missing id returns null, while no results and any logged failure both return an
            // empty list, so null means only that no id was given.
            if (!masterVehicleId.HasValue)
                return null;

            try
            {
                var url = $"/api/VehicleHistory/?groupId=-1&mastervehicleid={masterVehicleId}";
                ResponseDTO<VehicleHistory> historyData = await _dataClient.GetAsync<ResponseDTO<VehicleHistory>>(url, true);

                if (historyData.Results != null && historyData.Results.Count > 0)
                {

                    return historyData.Results;
                }
                return new List<VehicleHistory>();

            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return new List<VehicleHistory>();
            }
        }
    }
}
