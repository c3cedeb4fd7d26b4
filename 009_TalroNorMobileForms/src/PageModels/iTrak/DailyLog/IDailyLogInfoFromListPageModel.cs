/*
 * Lets a daily log info-from list page model reach its parent daily log tabbed page model and
 * asynchronously update or insert a DailyLogInfoFrom.
 */
#region

using System.Threading.Tasks;
using Common.Mobile.Forms.Base;
using iTrak.Mobile.DTO.DailyLog;

#endregion

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    public interface IDailyLogInfoFromListPageModel
    {
        #region Properties

        IDailyLogTabbedPageModel Parent { get; }

        #endregion

        Task UpdateInsertDailyLogInfoFrom(DailyLogInfoFrom dailyLogInfoFrom);
    }
}
