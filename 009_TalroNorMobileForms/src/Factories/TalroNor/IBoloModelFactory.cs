/*
 * Factory contract for BOLO models: a full model or a list item from a Bolo DTO, and an
 * asynchronous model for a report id when viewing report history.
 */
using TELRETIA.Portable.DTO.Bolo;
using TalroNor.Mobile.Forms.Models.TalroNor;
using System;
using System.Threading.Tasks;

namespace TalroNor.Mobile.Forms.Factories.TalroNor
{
    public interface IBoloModelFactory
    {
        BoloModel Create(Bolo bolo);
        BoloModel CreateListItem(Bolo bolo);

        Task<BoloModel> CreateForReportHistoryViewing(Guid reportId);
    }
}
