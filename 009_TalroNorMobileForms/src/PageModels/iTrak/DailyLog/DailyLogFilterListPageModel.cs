/*
 * Searches daily logs and opens or creates them. Init builds the default filters and the sort
 * picker once. Apply on the filter panel, and every return from a child page through ReverseInit,
 * clears the list and refills it from the server or, offline, from local tables, then sorts it by
 * occurred date. Picking a result pulls a fresh copy when online and opens whatever the local sync
 * table holds. Add asks for a permitted site unless there is only one, then opens a new daily log
 * for it. CurrentFilters is the search state shared by the panel, the sort and direction commands
 * and the search.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Enums.iTrak;
using TELRETIA.Mobile.Core.Services.iTrak;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.iTrak;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    /// <summary>
    /// Daily log search: a filter panel (date range and sort) over the result list, online against
    /// the server and offline against the local tables; a result opens the daily log tabs, and Add
    /// starts a new daily log.
    /// </summary>
    public class DailyLogFilterListPageModel : ITrakBasePageModel
    {
        readonly IDailyLogData _dailyLogData;

        /// <summary>
        /// Built on the first Add that needs a picker, with the entries given then, and reused
        /// afterwards; its selection handler is attached only at creation.
        /// </summary>
        IAutoCompleteListPage _selectPropertyListPage;

        /// <summary>
        /// The search clears and appends into this instance; the setter matters only if the whole
        /// collection is replaced.
        /// </summary>
        ObservableRangeCollection<DailyLogSearchModel> _dailyLogList = new ObservableRangeCollection<DailyLogSearchModel>();
        public ObservableRangeCollection<DailyLogSearchModel> DailyLogList
        {
            get => _dailyLogList;
            set
            {
                _dailyLogList = value;
                RaisePropertyChanged(nameof(DailyLogList));
            }
        }

        /// <summary>
        /// The sort names offered by the picker; InitSortPicker fills it with the single date sort.
        /// </summary>
        public ObservableRangeCollection<string> SortTextList { get; } = new ObservableRangeCollection<string>();

        /// <summary>
        /// Null until the first Init; that null is what tells Init to build the filters.
        /// </summary>
        DailyLogFilters _currentFilters;
        public DailyLogFilters CurrentFilters
        {
            get => _currentFilters;
            set
            {
                if (_currentFilters == value) return;

                _currentFilters = value;
                RaisePropertyChanged(nameof(CurrentFilters));
            }
        }

        DailyLogSearchModel _selectedDailyLog;
        public DailyLogSearchModel SelectedDailyLog
        {
            get => _selectedDailyLog;
            set
            {
                // As in the incident file search, only a change from null opens a record, so a
                // second tap while one opens is ignored; the selection clears after the delay.
                if (_selectedDailyLog != value && _selectedDailyLog == null)
                {
                    _selectedDailyLog = value;
                    // The open is not awaited here; once it completes or faults, the selection is
                    // cleared after TapCommand.HardCodedDelay and the view is told on the UI
                    // thread so the highlight goes.
                    ExecuteSelectedDailyLogCommand(_selectedDailyLog).ContinueWith(async t =>
                    {
                        await Task.Delay(TapCommand.HardCodedDelay);
                        _selectedDailyLog = null;
                        RunOnUiThread(() => RaisePropertyChanged(nameof(SelectedDailyLog)));
                    });
                }

                // Raised even when the change is rejected, so the view reads back the value
                // actually held.
                RaisePropertyChanged(nameof(SelectedDailyLog));
            }
        }

        bool _isFilterVisible = true;
        public bool IsFilterVisible
        {
            get => _isFilterVisible;
            set
            {
                if (_isFilterVisible == value) return;
                _isFilterVisible = value;
                RaisePropertyChanged(nameof(IsFilterVisible));
            }
        }

        /// <summary>
        /// The panel button's caption: "Reset" while the panel is open, "Filter" once it has
        /// closed.
        /// </summary>
        string _filterAction = "Reset";
        public string FilterAction
        {
            get => _filterAction;
            set
            {
                if (_filterAction == value) return;
                _filterAction = value;
                RaisePropertyChanged(nameof(FilterAction));
            }
        }

        /// <summary>
        /// IsDescending and IsDescendingText mirror CurrentFilters.IsDescending for the toggle;
        /// LoadFilters copies them from the filters and the toggle command writes all three.
        /// </summary>
        bool _isDescending;
        public bool IsDescending
        {
            get => _isDescending;
            set
            {
                if (_isDescending == value) return;
                _isDescending = value;
                RaisePropertyChanged(nameof(IsDescending));
            }
        }

        string _isDescendingText;
        public string IsDescendingText
        {
            get => _isDescendingText;
            set
            {
                if (_isDescendingText == value) return;
                _isDescendingText = value;
                RaisePropertyChanged(nameof(IsDescendingText));
            }
        }

        /// <summary>
        /// Set by LoadFilters to the picker entry equal to the filters' sort text, or null when
        /// none matches.
        /// </summary>
        string _currentSortItem;
        public string CurrentSortItem
        {
            get => _currentSortItem;
            set
            {
                _currentSortItem = value;
                RaisePropertyChanged(nameof(CurrentSortItem));
            }
        }

        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        /// <summary>
        /// Refreshed on every Init, so a permission change shows when the page is initialised
        /// again.
        /// </summary>
        bool _hasCreatePermission;
        public bool HasCreatePermission
        {
            get => _hasCreatePermission;
            set
            {
                _hasCreatePermission = value;
                RaisePropertyChanged(nameof(HasCreatePermission));
            }
        }

        public ICommand AddDailyLogCommand { get; }
        public ICommand ToggleFilterCommand { get; }
        public ICommand IsDescendingCommand { get; }
        public ICommand SortChangedCommand { get; }

        public DailyLogFilterListPageModel(IDailyLogData dailyLogData)
        {
            _dailyLogData = dailyLogData;

            AddDailyLogCommand = GetTapCommand(async () => await ExecuteAddDailyLogCommand());
            ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
            // The panel closes through this command with a string argument; only "Apply" runs a
            // search, any other value just closes.
            CloseCommand = GetTapCommand<string>(async (e) => await ExecuteCloseCommand(e));
            IsDescendingCommand = GetTapCommand(ExecuteIsDescendingCommand);
            SortChangedCommand = GetTapCommand(ExecuteSortChangedCommand);
        }

        public void Init()
        {
            // The filters are built once; coming back keeps the last search.
            if (CurrentFilters == null)
            {
                SetDefaultFilters();
                IsFilterVisible = true;
                InitSortPicker();
                LoadFilters();
            }

            HasCreatePermission = UserPermissionDataFactory().HasCreatePermission(ITrakModuleType.DailyLog);
        }

        /// <summary>
        /// Coming back from a daily log runs the search again, so the list shows its edits.
        /// </summary>
        public override async void ReverseInit(object value)
        {
            // The value handed back is ignored; the search reruns with the current filters and the
            // panel closes.
            await ExecuteCloseCommand("Apply");
        }

        public async Task ExecuteSelectedDailyLogCommand(DailyLogSearchModel model)
        {
            // Rows without an id cannot be turned into a Guid below, so they are ignored.
            if (model == null || string.IsNullOrEmpty(model.DailyLogId))
            {
                return;
            }

            await DisplayLoadingAsync("Loading...");

            // DailyLogId is the string ConvertToModelList wrote from the record's id.
            var dailyLogId = new Guid(model.DailyLogId);

            // Online the record is pulled first so the local table holds a current copy; offline,
            // or when the pull fails (it has logged why), only what is stored can be opened.
            if (!OfflineManager.IsOfflineMode)
            {
                try
                {
                    await _dailyLogData.PullDailyLogById(dailyLogId);
                }
                catch (Exception)
                {
                }
            }

            // Read from the local table in every case, so a freshly pulled record and an offline
            // one open the same way.
            var dailyLog = _dailyLogData.GetSyncTableDailyLogById(dailyLogId);

            // The loading view is dismissed before either the error toast or the navigation.
            DismissLoading();

            if (dailyLog == null)
            {
                ErrorToastNotification("Unable to open. Please contact your administrator.", 3);
                return;
            }

            await PushPageModelAsync<DailyLogTabbedPageModel>(dailyLog);
        }

        public async Task ExecuteAddDailyLogCommand()
        {
            // The sites the user may create daily logs on, wrapped as picker entries and sorted by
            // their AutoCompleteObjectText.
            var autocompleteObjects = UserPermissionDataFactory()
                .GetPropertiesWithCreatePermission(ITrakModuleType.DailyLog)
                .Select(x => new AutoCompleteObject<Property>(x.Name, 0, x, x.Id.ToString()))
                .OrderBy(x => x.AutoCompleteObjectText).ToArray();

            // No permitted site means nothing can be created, so only an alert is shown.
            if (autocompleteObjects.Length == 0)
            {
                await DisplayAlert("Permissions:", "You do not have the appropriate permissions to do this", "Ok");
                return;
            }

            // With one permitted site the picker is skipped.
            if (autocompleteObjects.Length == 1)
            {
                HandlePropertySelected(this, autocompleteObjects.Single());
                return;
            }

            if (_selectPropertyListPage is null)
            {
                _selectPropertyListPage = CreateAutoCompleteListPage(autocompleteObjects);
                _selectPropertyListPage.SelectItemInListEvent += HandlePropertySelected;
            }

            _selectPropertyListPage.Open();
        }

        public async Task ExecuteCloseCommand(string args)
        {
            // The list is cleared before searching, so an empty result leaves it empty.
            if (args == "Apply")
            {
                Analytics.TrackEvent("iTrak Daily Log Search Filters Applied");
                DisplayLoading("Loading...");
                DailyLogList.Clear();
                await GetSearchResults();
                DismissLoading();
            }

            // The panel hides and its button reads Filter after any close, Apply or not.
            RunOnUiThread(() =>
            {
                FilterAction = "Filter";
                IsFilterVisible = false;
            });
        }

        public void ExecuteSortChangedCommand()
        {
            // Only the filters' sort text changes; the list is re-sorted on the next Apply, not
            // here.
            CurrentFilters.SortByText = CurrentSortItem;
        }

        async void HandlePropertySelected(object sender, AutoCompleteObject e)
        {
            // Entries built in ExecuteAddDailyLogCommand are AutoCompleteObject<Property>; the
            // cast relies on the picker handing one of them back.
            var property = ((AutoCompleteObject<Property>)e).Model;
            var dailyLog = _dailyLogData.NewDailyLog(property);

            await PushPageModelAsync<DailyLogTabbedPageModel>(dailyLog);
        }

        void InitSortPicker()
        {
            // Needs CurrentFilters, so it must run after SetDefaultFilters; it names the one sort
            // and makes it the current one.
            CurrentFilters.SortTextDailyLogDate = "Daily Log Date";
            CurrentFilters.SortByText = CurrentFilters.SortTextDailyLogDate;

            SortTextList.Clear();
            SortTextList.Add(CurrentFilters.SortTextDailyLogDate);
        }

        void SetDefaultFilters()
        {
            // The last 24 hours, newest first.
            CurrentFilters = new DailyLogFilters
            {
                StartDateTime = DateTime.Now.AddDays(-1),
                EndDateTime = DateTime.Now,
                IsDescending = true,
                SortTextDailyLogDate = _currentFilters?.SortTextDailyLogDate
            };

            // On the first Init the list is still empty and SortByText is set later by
            // InitSortPicker; on a reset it takes the first picker entry.
            if (SortTextList.Count > 0)
            {
                CurrentFilters.SortByText = SortTextList[0];
            }
        }

        void ExecuteToggleFilterCommand()
        {
            // A hidden panel is reopened with the current values; an open one is reset.
            if (!IsFilterVisible)
            {
                FilterAction = "Reset";
                IsFilterVisible = true;
                LoadFilters();
                return;
            }

            // Resetting replaces CurrentFilters with a new object, so LoadFilters must re-sync the
            // direction and sort controls.
            SetDefaultFilters();
            LoadFilters();
        }

        void ExecuteIsDescendingCommand()
        {
            IsDescending = !IsDescending;
            // Written into the filters as well, since the next search reads the direction from
            // there.
            CurrentFilters.IsDescending = IsDescending;
            IsDescendingText = IsDescending ? "Descending" : "Ascending";
        }

        void LoadFilters()
        {
            IsDescending = CurrentFilters.IsDescending;
            IsDescendingText = CurrentFilters.IsDescending ? "Descending" : "Ascending";

            CurrentSortItem = SortTextList.FirstOrDefault(x => x == CurrentFilters.SortByText);
        }

        async Task GetSearchResults()
        {
            // Only the date range goes to the search; the sort is applied afterwards to the
            // returned results.
            var request = new DailyLogRequest
            {
                Start = CurrentFilters.StartDateTime,
                End = CurrentFilters.EndDateTime
            };

            var dailyLogs = OfflineManager.IsOfflineMode
                ? _dailyLogData.SearchOfflineDailyLogsWithOptions(request)
                : await _dailyLogData.SearchDailyLogsWithOptions(request);

            // Nothing is added on an empty result; the caller has already cleared the list.
            if (dailyLogs.Count == 0)
            {
                return;
            }

            var models = ConvertToModelList(dailyLogs);

            // Only the date sort exists; it orders the results by their occurred date.
            if (CurrentFilters.SortByText == CurrentFilters.SortTextDailyLogDate)
            {
                // For example, occurred times 09:00, 11:00 and 10:00 become 11:00, 10:00, 09:00
                // when descending, and 09:00, 10:00, 11:00 otherwise.
                models = CurrentFilters.IsDescending
                    ? models.OrderByDescending(d => d.DailyLogDateTime).ToList()
                    : models.OrderBy(d => d.DailyLogDateTime).ToList();
            }

            // Appended in one range with an Add notification onto the list the caller cleared.
            DailyLogList.AddRange(models, NotifyCollectionChangedAction.Add);
        }

        List<DailyLogSearchModel> ConvertToModelList(List<IDailyLog> dailyLogs)
        {
            // Supplies the date and time formats; when the settings are null the formats are null
            // and DateTime.ToString falls back to its general format.
            var userSettings = UserDataFactory().GetUserSettings();

            // Location and sub-location are joined with " - " after blanks are dropped: a location
            // "Lobby" with a blank sub-location gives "Lobby", and with "East" gives "Lobby -
            // East".
            return dailyLogs.Select(dailyLog => new DailyLogSearchModel
            {
                DailyLogId = dailyLog.DailyLogId.ToString(),
                Number = dailyLog.Number,
                DailyLogFormattedDateTime = $"{dailyLog.OccurredDate.ToString(userSettings?.DateFormat)} {dailyLog.OccurredDate.ToString(userSettings?.TimeFormat)}",
                DailyLogDateTime = dailyLog.OccurredDate,
                LocationSubLocation = string.Join(" - ", new[] { dailyLog.Location, dailyLog.SubLocation }.Where(x => !string.IsNullOrWhiteSpace(x))),
                Topic = dailyLog.Topic,
                CreatedBy = dailyLog.CreatedBy
            }).ToList();
        }
    }
}
