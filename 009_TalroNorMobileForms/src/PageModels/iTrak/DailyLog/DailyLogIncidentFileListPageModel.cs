using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    /// <summary>
    /// The incident files tab of a daily log: opens the files made from the log, and Add makes a
    /// new one from it (saving the log first, and copying its media as the global setting says).
    /// </summary>
    public class DailyLogIncidentFileListPageModel : ITrakBasePageModel
    {
        private readonly IIncidentFileData _incidentFileData;
        private readonly IDailyLogData _dailyLogData;
        private readonly IGlobalSettingsData _globalSettingsData;

        private global::iTrak.Mobile.DTO.IncidentFile.IncidentFile _selectedIncidentFile;
        private bool _hasCreatePermission;

        public IDailyLogTabbedPageModel Parent => (IDailyLogTabbedPageModel)PreviousPageModel;

        public bool HasCreatePermission
        {
            get => _hasCreatePermission;
            set
            {
                if (_hasCreatePermission != value)
                {
                    _hasCreatePermission = value;
                    RaisePropertyChanged(nameof(HasCreatePermission));
                }
            }
        }

        /// <summary>
        /// Only a pick made while none is pending opens a file; it clears after the tap delay.
        /// </summary>
        public global::iTrak.Mobile.DTO.IncidentFile.IncidentFile SelectedIncidentFile
        {
            get => _selectedIncidentFile;
            set
            {
                if (_selectedIncidentFile == null)
                {
                    _selectedIncidentFile = value;
                    ExecuteSelectedCommand(_selectedIncidentFile).ContinueWith(async t =>
                    {
                        await Task.Delay(TapCommand.HardCodedDelay);
                        _selectedIncidentFile = null;
                        RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedIncidentFile)));
                    });
                }

                RaisePropertyChanged(nameof(SelectedIncidentFile));
            }
        }

        public ICommand AddCommand { get; }

        public DailyLogIncidentFileListPageModel(IIncidentFileData incidentFileData, IDailyLogData dailyLogData, IGlobalSettingsData globalSettingsData)
        {
            _incidentFileData = incidentFileData;
            _dailyLogData = dailyLogData;
            _globalSettingsData = globalSettingsData;

            AddCommand = GetTapCommandAsync(ExecuteAddCommand);
        }

        public void Init()
        {
            var model = Parent.DailyLogModel;

            HasCreatePermission = !Parent.IsReadOnly && CheckIfUserCanCreate(model.PropertyGUID, model.DepartmentGUID ?? Guid.Empty, ITrakModuleType.IncidentFile);

            Parent.RefreshDailyLogIncidentFiles();
        }

        /// <summary>
        /// Coming back from an incident file reloads the list, with a new file among them.
        /// </summary>
        public override void ReverseInit(object value)
        {
            Parent.RefreshDailyLogIncidentFiles();
        }

        public async Task ExecuteSelectedCommand(global::iTrak.Mobile.DTO.IncidentFile.IncidentFile incidentFile)
        {
            if (incidentFile == null)
            {
                return;
            }

            await DisplayLoadingAsync("Loading...");

            // Online the file is pulled first, so it opens with its current children; when the pull
            // fails (it has logged why), it opens as stored.
            if (!OfflineManager.IsOfflineMode)
            {
                try
                {
                    await _incidentFileData.PullIncidentFileById(incidentFile.IncidentFileId);
                }
                catch (Exception)
                {
                }
            }

            var storedIncidentFile = _incidentFileData.GetSyncTableIncidentFileById(incidentFile.IncidentFileId) ?? incidentFile;

            DismissLoading();

            await PushPageModelAsync<IncidentFileTabbedPageModel>(storedIncidentFile);
        }

        public async Task ExecuteAddCommand()
        {
            Analytics.TrackEvent("Daily Log Add Incident File Tapped");

            // The daily log is saved first: the new file takes its id.
            if (!await Parent.ExecuteSaveCommand(false, true, true) || Parent.DailyLogModel.Id == Guid.Empty)
            {
                return;
            }

            var dailyLogId = Parent.DailyLogModel.Id;
            var dailyLog = (global::iTrak.Mobile.DTO.DailyLog.DailyLog)_dailyLogData.GetSyncTableDailyLogById(dailyLogId);

            var copyMedia = await GetCopyMediaOption(_dailyLogData, _globalSettingsData.GetGlobalSettings().CopyDailyLogMediaOption, dailyLogId.ToString());
            var incidentFile = _incidentFileData.NewIncidentFile(dailyLog, copyMedia);

            await PushPageModelAsync<IncidentFileTabbedPageModel>(incidentFile);
        }
    }
}
