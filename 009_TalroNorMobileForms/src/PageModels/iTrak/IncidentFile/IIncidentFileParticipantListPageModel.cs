/*
 * Gives an incident file participant list page model its incident file, a read-only flag, and sync
 * and save calls; by default both show a feedback toast, and save is not forced unless asked.
 */
#region

using System.Threading.Tasks;
using TalroNor.Mobile.Forms.Models.iTrak;

#endregion

namespace TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile
{
    public interface IIncidentFileParticipantListPageModel
    {
        #region Properties

        IncidentFileModel IncidentFileModel { get; }

        bool IsReadOnly { get; }

        #endregion

        #region Methods

        Task Sync(bool displayFeedbackToast = true);

        Task<bool> ExecuteSaveCommand(bool displayFeedbackToast = true, bool force = false);

        #endregion
    }
}
