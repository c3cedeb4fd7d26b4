/*
 * Declares a lookup of a single HViolation by integer id and an asynchronous load of violation
 * data.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IViolationData : IBaseData
    {
        HViolation GetHViolationById(int id);
        Task LoadViolationData();
    }
}
