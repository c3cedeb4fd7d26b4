/*
 * Declares officer caching for guard tours: loading by an array of group ids, cached reads by
 * group ids or officer id, and inserting officers from a server response.
 */
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IGuardTourOfficerData : IBaseData
    {
        List<Officer> GetGuardTourOfficersByGroupIdsCache(int[] groupIds);
        string GetGuardTourOfficerNameByOfficerIdCache(int officerId);
        Task LoadGuardTourOfficerData(int[] groupIds);
        void InsertDataFromServerResponse(List<Officer> officers);
    }
}
