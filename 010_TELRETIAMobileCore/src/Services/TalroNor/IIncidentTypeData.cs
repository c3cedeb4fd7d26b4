/*
 * Declares loading of incident type data and reading an HIncidentType by id.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IIncidentTypeData : IBaseData
    {
        Task LoadIncidentTypeData();
        HIncidentType GetHIncidentTypeById(int id);
    }
}
