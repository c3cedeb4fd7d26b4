/*
 * Declares a paged master vehicle search that takes a CitationVehicle as the search options, a
 * record limit and a page number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TELRETIA.Mobile.Core.Models;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IMasterVehicleData
    {
        Task<List<CitationVehicle>> GetMasterVehiclesByVehicleSearchOptions(CitationVehicle vehicle, int maxRecordLimit, int page);
    }
}
