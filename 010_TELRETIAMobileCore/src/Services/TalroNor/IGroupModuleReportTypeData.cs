/*
 * Declares one task that loads group, module and report type data.
 */
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IGroupModuleReportTypeData : IBaseData
    {
        Task LoadGroupModuleReportTypeData();
    }
}
