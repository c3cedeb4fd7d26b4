/*
 * Extends the report page model contract with a BoloModel, a field definition page id, and an Init
 * that takes its argument typed only as object.
 */
using System.Threading.Tasks;
using TalroNor.Mobile.Forms.Models.TalroNor;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo
{
    public interface IBoloTabbedPageModel : IReportTabbedPageModel
    {
        #region Properties

        BoloModel BoloModel { get; set; }

        // IsReadOnly is declared in IReportTabbedPageModel 

        int FieldDefPageId { get; }

        #endregion

        #region Methods

        Task Init(object bolo);

        #endregion
    }
}
