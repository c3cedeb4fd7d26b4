/*
 * Extends IITrakTabbedPageModel for daily logs, exposing the log model, its digital media,
 * read-only and temporary flags, refresh methods, a save permission check, and RefreshDto, which
 * returns an IDailyLog.
 */
#region

using System.Threading.Tasks;
using Common.Mobile.Forms.Helpers;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.iTrak;

#endregion

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    public interface IDailyLogTabbedPageModel : IITrakTabbedPageModel
    {
        #region Properties

        bool IsReadOnly { get; }

        bool IsTemporary { get; }

        DailyLogModel DailyLogModel { get; }

        ObservableRangeCollection<DigitalMediaBase> DigitalMediaList { get; }

        #endregion

        #region Methods

        void RefreshDigitalMediaList();

        void RefreshDailyLogInfoFroms();

        void RefreshDailyLogIncidentFiles();

        Task<bool> Sync(bool displayFeedbackToast = true);

        /// <summary>
        /// With its defaults, a save shows a toast, is not forced and is marked temporary; like
        /// Sync, it yields a bool.
        /// </summary>
        Task<bool> ExecuteSaveCommand(bool displayFeedbackToast = true, bool force = false, bool isTemporary = true);

        bool UserCanSave();

        IDailyLog RefreshDto();

        #endregion
    }
}
