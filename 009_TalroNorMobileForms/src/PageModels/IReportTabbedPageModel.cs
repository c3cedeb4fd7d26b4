/*
 * Defines a tabbed report page model: its report, an event raised when that report changes, a
 * read-only flag, and an awaitable sync with the feedback toast on by default.
 */
using System;
using System.Threading.Tasks;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.PageModels
{
    public interface IReportTabbedPageModel
    {
        #region Events

        event EventHandler ReportModelChanged;

        #endregion

        #region Properties

        IReportModel ReportModel { get; }

        #endregion

        #region Methods

        Task Sync(bool displayFeedbackToast = true);

        bool IsReadOnly { get; }

        #endregion
    }
}
