/*
 * Declares one asynchronous call that returns the history records for a vehicle, keyed by a
 * nullable master vehicle id.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IVehicleHistoryData : IBaseData
    {
        Task<List<VehicleHistory>> GetVehicleHistoryByVehicleId(int? masterVehicleId);
    }
}
