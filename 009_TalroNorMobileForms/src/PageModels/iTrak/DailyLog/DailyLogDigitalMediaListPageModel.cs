/*
 * The media tab of a daily log, built on the shared iTrak media list. It takes its read-only
 * state, record id, save, sync and list refresh from the tabbed daily log page model that opened
 * it, and its Add command opens a new media item.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using iTrak.Mobile.DTO.DailyLog;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.PageModels.iTrak.DigitalMedia;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    /// <summary>
    /// The media tab of a daily log.
    /// </summary>
    public class DailyLogDigitalMediaListPageModel : ITrakDigitalMediaListPageModel<DailyLogDigitalMedia>
    {
        /// <summary>
        /// PreviousPageModel is the tabbed daily log page model, which resolves each of its tabs
        /// with itself as the previous page model.
        /// </summary>
        public IDailyLogTabbedPageModel Parent => (IDailyLogTabbedPageModel)PreviousPageModel;

        public override bool IsReadOnly => Parent.IsReadOnly;

        protected override Guid RecordId => Parent.DailyLogModel.Id;

        public ICommand AddDailyLogDigitalMediaCommand { get; }

        public DailyLogDigitalMediaListPageModel(IDailyLogData dailyLogData)
            : base(dailyLogData.GetSyncTable<DailyLogDigitalMedia>, "daily log")
        {
            AddDailyLogDigitalMediaCommand = GetTapCommand(ExecuteAddDailyLogDigitalMediaCommand);
        }

        public void ExecuteAddDailyLogDigitalMediaCommand()
        {
            Analytics.TrackEvent("Daily Log Add Digital Media Tapped");
            OpenNewDigitalMedia();
        }

        /// <summary>
        /// Saves without a toast and writes even an unchanged log, while a temporary log stays
        /// temporary.
        /// </summary>
        protected override Task<bool> SaveRecord() => Parent.ExecuteSaveCommand(false, true, true);

        protected override Task SyncRecord() => Parent.Sync(false);

        protected override void RefreshDigitalMediaList() => Parent.RefreshDigitalMediaList();
    }
}
