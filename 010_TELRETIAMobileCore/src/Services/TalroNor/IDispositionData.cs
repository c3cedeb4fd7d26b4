/*
 * Declares loading of dispositions and their lookup by id or by group and report type id.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IDispositionData : IBaseData
    {
        Task LoadDispositionData();
        Disposition GetDispositionById(int id);
        List<Disposition> GetDispositionsCache(int groupId, int reportTypeId);
    }
}
