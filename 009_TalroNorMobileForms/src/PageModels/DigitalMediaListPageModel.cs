/*
 * Runs a report's digital media tab on top of the report's tabbed page model, reached through
 * PreviousPageModel. Init reads the group, report number and tab label from the parent's report
 * model, loads the active media of the report from the offline sync table into the report model's
 * list, and subscribes to the parent's group and report changes. Tapping an item or the add
 * command opens DigitalMediaDetailPageModel modally. SaveDigitalMedia, RemoveDigitalMedia and
 * CreateDigitalMedia stamp the media with the report id, write it to the same table, and reload
 * the list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Melberel.DataSync.Core;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Report;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Page model for a report's digital media tab: the report's photos and files from the local
    /// cache, opened, added, saved and removed through the media detail page.
    /// </summary>
    public class DigitalMediaListPageModel : TalroNorBasePageModel, IDigitalMediaListPageModel
    {
        /// <summary>
        /// Used to find the tab's custom label for the report type and group.
        /// </summary>
        private readonly ISubReportTypeData _subReportTypeData;
        private readonly ICacheManager _cacheManager;

        private int _groupId;
        private string _groupName;
        private string _reportNumber;
        private string _digitalMediaTabName;

        /// <summary>
        /// Each of these bound setters raises PropertyChanged only when the value actually changes.
        /// </summary>
        public int GroupId
        {
            get => _groupId;
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string GroupName
        {
            get => _groupName;
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string ReportNumber
        {
            get => _reportNumber;
            set
            {
                if (_reportNumber != value)
                {
                    _reportNumber = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string DigitalMediaTabName
        {
            get => _digitalMediaTabName;
            set
            {
                if (_digitalMediaTabName != value)
                {
                    _digitalMediaTabName = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The report's media that are not removed; the report model holds the same list.
        /// </summary>
        public ObservableRangeCollection<DigitalMediaBase> DigitalMediaList => ReportModel.DigitalMediaBaseList;

        /// <summary>
        /// A tap opens the item; the selection is cleared so the same item can be opened again.
        /// </summary>
        public DigitalMediaBase SelectedDigitalMedia
        {
            // Always null, so the list never shows a lasting selection.
            get => null;
            set
            {
                if (value != null)
                {
                    // Passes the tapped item to the detail page so it opens on that media.
                    PushModalPageModel<DigitalMediaDetailPageModel>(value);
                }

                RaisePropertyChanged(nameof(SelectedDigitalMedia));
            }
        }

        public bool IsReadOnly => Parent.IsReadOnly;

        public ICommand AddDigitalMediaCommand { get; }

        public Models.IReportModel ReportModel => Parent.ReportModel;

        /// <summary>
        /// Cast with as, so this is null when the previous page model is not an
        /// IReportTabbedPageModel; Init and every member that reads Parent need a report tabbed
        /// parent.
        /// </summary>
        public IReportTabbedPageModel Parent => PreviousPageModel as IReportTabbedPageModel;

        public DigitalMediaListPageModel(ISubReportTypeData subReportTypeData, ICacheManager cacheManager)
        {
            _subReportTypeData = subReportTypeData;
            _cacheManager = cacheManager;

            AddDigitalMediaCommand = GetTapCommand(ExecuteAddDigitalMediaCommand);
        }

        /// <summary>
        /// The tab name and list are filled before the handlers are attached, so the tab already
        /// shows data on first display.
        /// </summary>
        public void Init()
        {
            SetGroupAndTabName();
            RefreshList();

            Parent.ReportModel.GroupChanged += HandleGroupChanged;
            Parent.ReportModelChanged += HandleReportModelChanged;
        }

        /// <summary>
        /// Reloads the list from the cache whatever value comes back, so a save or removal made on
        /// the detail page shows at once.
        /// </summary>
        public override void ReverseInit(object value)
        {
            RefreshList();
        }

        public void ExecuteAddDigitalMediaCommand()
        {
            Analytics.TrackEvent("Report Digital Media Add Tapped");
            // No item is passed, so the detail page opens on a new, empty media.
            PushModalPageModel<DigitalMediaDetailPageModel>();
        }

        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Report Digital Media Save Tapped");

            // The cast throws for anything that is not a ReportDigitalMedia.
            var reportDigitalMedia = (ReportDigitalMedia)digitalMedia;
            // Setting the parent to the current report is what lets RefreshList find this item
            // again.
            reportDigitalMedia.ParentId = ReportModel.ReportId;

            await _cacheManager.GetOfflineSyncTable<ReportDigitalMedia>().InsertOrUpdateAsync(reportDigitalMedia);

            RefreshList();
            SuccessToastNotification("Saved successfully");
        }

        /// <summary>
        /// The item is flagged inactive rather than deleted, so the removal reaches the server.
        /// </summary>
        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Report Digital Media Remove Tapped");

            var reportDigitalMedia = (ReportDigitalMedia)digitalMedia;
            // RefreshList skips inactive rows, so the item leaves the list while its row stays in
            // the table.
            reportDigitalMedia.IsInactive = true;

            await _cacheManager.GetOfflineSyncTable<ReportDigitalMedia>().InsertOrUpdateAsync(reportDigitalMedia);

            RefreshList();
        }

        public IBinarySynchronizable CreateDigitalMedia()
        {
            // New media are tied to the report and to the current user from the start.
            return new ReportDigitalMedia
            {
                ParentId = ReportModel.ReportId,
                Recorder = CurrentUserId
            };
        }

        private void SetGroupAndTabName()
        {
            GroupId = Parent.ReportModel.GroupId;
            GroupName = Parent.ReportModel.GroupName;
            ReportNumber = Parent.ReportModel.ReportNumber;

            // Falls back to a default labelled "Digital Media" when the cache holds no sub-report
            // type for this report type and group.
            var subReportType = _subReportTypeData.GetSubReportTypeByIdFromCache((int)SubReportType.Digitalmedia, (int)Parent.ReportModel.ReportType, GroupId)
                ?? _subReportTypeData.DefaultSubReportType("Digital Media");

            // Long labels are cut to fit the tab, as on the contact tab.
            var maxStringLen = Device.Idiom == TargetIdiom.Phone ? 12 : 18;
            // On a phone the limit is 12: a 21-character label such as "Photographs and Files"
            // becomes its first 9 characters plus "...", 12 in all, while a label of exactly 12 is
            // kept whole.
            DigitalMediaTabName = subReportType.CustomLabel.Length > maxStringLen
                ? $"{subReportType.CustomLabel.Substring(0, maxStringLen - 3)}..."
                : subReportType.CustomLabel;
        }

        /// <summary>
        /// Reads the report's media from the local cache; report ids are compared without regard
        /// to case, as the server writes them upper-case.
        /// </summary>
        private void RefreshList()
        {
            var reportId = ReportModel.ReportId;
            // The inactive filter runs on the table; ToList then brings the rows into memory,
            // where the case-insensitive parent comparison is made.
            var digitalMedia = _cacheManager.GetOfflineSyncTable<ReportDigitalMedia>()
                .Where(x => !x.IsInactive)
                .ToList()
                .Where(x => string.Equals(x.ParentId, reportId, StringComparison.OrdinalIgnoreCase))
                .Cast<DigitalMediaBase>()
                .ToList();

            // The collection is bound to the page, so it is replaced on the UI thread in one step.
            RunOnUiThread(() => ReportModel.DigitalMediaBaseList.ReplaceRange(digitalMedia));
        }

        private void HandleReportModelChanged(object sender, EventArgs e)
        {
            ReportNumber = Parent.ReportModel.ReportNumber;
            // DigitalMediaList returns the report model's own collection, so a new report model
            // means a new collection and the binding must be told to read it again.
            RaisePropertyChanged(nameof(DigitalMediaList));
            RefreshList();
            // The new report model has its own GroupChanged event, so the handler is attached to
            // it as well.
            Parent.ReportModel.GroupChanged += HandleGroupChanged;
        }

        private void HandleGroupChanged(object sender, EventArgs e)
        {
            SetGroupAndTabName();
        }
    }
}
