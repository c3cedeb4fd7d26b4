/*
 * Drives a paged, filterable list of daily events. Init sets a default filter for today and the
 * current user, refreshes local data when online, then loads the first page. LoadDailyEvents
 * builds a request from the filters and the page counter. In offline mode it reads the local
 * store, then converts, permission-filters and sorts the rows; when connected it searches the
 * server, where page 1 replaces the list and later pages append until an empty page stops paging.
 * A filter returned through ReverseInit resets the list, page counter and load flag before
 * reloading. Selecting a row opens its record, pulling it first if needed, and adding asks for a
 * group the user may create in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.DailyEvent;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    public class DailyEventListPageModel : TalroNorBasePageModel
    {
        private readonly IDailyEventData _dailyEventData;
        private readonly ILocationData _locationData;
        private readonly IDictionaryData _dictionaryData;
        private readonly IUserData _userData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IGroupData _groupData;
        /// <summary>
        /// Holds a value only while the setter runs; it is cleared straight after the open starts,
        /// so the bound selection reads null again.
        /// </summary>
        private DailyEventSearch _selectedDailyEvent;
        private List<DailyEventSearch> _dailyEventList = new List<DailyEventSearch>();
        private DailyEventFilters _dailyEventFilters;
        private AutoCompleteListPage _groupAutoComplete;
        /// <summary>
        /// One-based page number sent with each request; it goes back to 1 whenever ReverseInit
        /// receives a new filter.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Kept so the handler can be detached from the previous autocomplete page before a new
        /// page is built.
        /// </summary>
        private EventHandler<AutoCompleteObject> _groupSelectedCallback;
        /// <summary>
        /// Set to false once a server page after the first comes back empty. It is the CanExecute
        /// of LoadNextPageCommand and stops SearchDailyEventsOnline; only ReverseInit sets it back
        /// to true.
        /// </summary>
        private bool _hasRecordsToLoad = true;

        public DailyEventSearch SelectedDailyEvent
        {
            get => _selectedDailyEvent;
            set
            {
                _selectedDailyEvent = value;
                // Wait(100) blocks for at most 100 ms on the open task, then returns while the
                // task keeps running; clearing the field and raising the change leaves no row
                // shown as selected.
                ExecuteSelectedDailyEventCommand(_selectedDailyEvent).Wait(100);
                _selectedDailyEvent = null;
                RaisePropertyChanged();
            }
        }
        
        public List<DailyEventSearch> DailyEventList
        {
            get => _dailyEventList;
            set
            {
                _dailyEventList = value;
                RaisePropertyChanged();
            }
        }

        public DailyEventFilters DailyEventFilters
        {
            get => _dailyEventFilters;
            set
            {
                if (_dailyEventFilters != value)
                {
                    _dailyEventFilters = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ICommand FilterCommand { get; private set; }
        public ICommand AddDailyEventCommand { get; private set; }
        public ICommand LoadNextPageCommand { get; private set; }

        public override async void ReverseInit(object value)
        {
            if (value != null)
            {
                // The list, load flag and page counter are reset before the filter is applied, so
                // the search restarts at page 1 with the new criteria.
                DailyEventList = new List<DailyEventSearch>();
                _hasRecordsToLoad = true;
                _currentPage = 1;

                DailyEventFilters = value as DailyEventFilters;
                DisplayLoading("Loading...");
                await LoadDailyEvents();
                DismissLoading();
            }
        }
        
        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// CanExecute for LoadNextPageCommand.
        /// </summary>
        private bool HasRecordsToLoad() => _hasRecordsToLoad;

        private bool _hasCreatePermission;
        public bool HasCreatePermission
        {
            get => _hasCreatePermission;
            set
            {
                _hasCreatePermission = value;
                RaisePropertyChanged();
            }
        }

        public DailyEventListPageModel(IDailyEventData dailyEventData, ILocationData locationData, 
            IDictionaryData dictionaryData, IUserData userData, IUserPermissionData userPermissionData, IGroupData groupData)
        {
            _dailyEventData = dailyEventData;
            _locationData = locationData;
            _dictionaryData = dictionaryData;
            _userData = userData;
            _userPermissionData = userPermissionData;
            _groupData = groupData;
            FilterCommand = GetTapCommand(ExecuteFilterCommand);
            AddDailyEventCommand = GetTapCommand(ExecuteAddDailyEventCommand);
            LoadNextPageCommand = GetTapCommandAsync(ExecuteLoadNextPageCommand, HasRecordsToLoad);

            // Read once at construction; nothing in this class recomputes it.
            HasCreatePermission = _userPermissionData.UserBelongsToAGroupWithCreatePermission(ZenmerelModuleType.DailyEvent);
        }

        public async Task Init()
        {
            // Applied only when no filter exists yet, so a filter chosen earlier is kept. It
            // covers today from 00:00:00 to 23:59:59 (tomorrow minus one second), uses the current
            // user as officer and -1 for group, activity type and location, and sorts by start
            // date, newest first.
            if (DailyEventFilters == null)
            {
                DailyEventFilters = new DailyEventFilters
                {
                    StartDateTime = DateTime.Today,
                    EndDateTime = DateTime.Today.AddDays(1).AddSeconds(-1),
                    GroupId = -1, OfficerId = ZenmerelMobileSession.CurrentUserId, ActivityTypeId = -1,
                    LocationId = -1, IsDescending = true, SortByText = "Start Date", IncludeDeleted = false
                };
            }
         
            // Local data is refreshed only when online. A refresh failure goes to
            // ProcessSyncException and the list still loads afterwards.
            if (!OfflineManager.IsOfflineMode)
            {
                try
                {
                    await _dailyEventData.LoadDailyEventAndData();
                }
                catch (Exception e)
                {
                    ProcessSyncException(e);
                }
            }
            
            DisplayLoading("Loading...");
            await LoadDailyEvents();
            DismissLoading();
        }

        public void ExecuteFilterCommand()
        {
            PushModalPageModel<DailyEventFilterPageModel>(DailyEventFilters);
        }

        public async Task ExecuteLoadNextPageCommand()
        {
            // Returns early while a page is loading, so overlapping triggers never advance the
            // page counter twice.
            if (IsLoading)
            {
                return;
            }
            
            // The page number goes up before loading and is rolled back on failure, so the next
            // attempt asks for the failed page again.
            _currentPage++;
            IsLoading = true;
            try
            {
                await LoadDailyEvents();
            }
            catch (Exception)
            {
                _currentPage--;
                ErrorToastNotification("Error loading daily events from server", 3);
            }
            finally
            {
                // IsLoading raises a property change, so it is cleared on the UI thread whether
                // the load succeeded or failed.
                RunOnUiThread(() => { IsLoading = false; });
            }
        }

        public void ExecuteAddDailyEventCommand()
        {
            // Detaching the old handler stops an earlier autocomplete page from also triggering
            // navigation.
            if (_groupAutoComplete != null && _groupSelectedCallback != null)
            {
                _groupAutoComplete.SelectItemInListEvent -= _groupSelectedCallback;
            }
            
            // Keeps only the module's groups where the user's role for that group has IsCreator; a
            // missing permission counts as no. The kept groups are sorted by name and mapped to
            // name and id pairs.
            List<AutoCompleteObject> groupList = _groupData.GetAllGroupsForModule((int)ZenmerelModuleType.DailyEvent)
                .Where(x => _userPermissionData.GetUserRolePermission(ZenmerelModuleType.DailyEvent, x.Id ?? -1)?.IsCreator ?? false)
                .OrderBy(x => x.Name).Select(x => new AutoCompleteObject(x.Name, x.Id.Value, "")).ToList();
            // With no such group, the alert is shown and no picker opens.
            if (groupList.Count < 1)
            {
                DisplayAlert("Permissions:", "You do not have the appropriate permissions to do this", "Ok");
                return;
            }

            // Choosing a group shows the loading overlay, creates a new record for that group and
            // opens it.
            _groupSelectedCallback = async (s, e) =>
            {
                await DisplayLoadingAsync("Loading...");
                await NavigateToOfflineDailyEvent(e);
                DismissLoading();
            };
            _groupAutoComplete = new AutoCompleteListPage(groupList, false);
            _groupAutoComplete.SelectItemInListEvent += _groupSelectedCallback;
            _groupAutoComplete.Open();
        }

        private async Task NavigateToOfflineDailyEvent(AutoCompleteObject e)
        {
            // The record is built by the data service from the current user id and the chosen
            // group id, then handed to the tabbed page.
            TELRETIA.Portable.DTO.DailyEvent.DailyEvent offlineDailyEvent =
                _dailyEventData.NewDailyEvent(CurrentUserId, e.AutoCompleteObjectId);

            await PushPageModelAsync<DailyEventTabbedPageModel>(offlineDailyEvent);
        }

        /// <summary>
        /// Opens the local copy of the record; when none exists and the app is online it pulls the
        /// record first, and if it still cannot be found nothing opens. A failed pull is reported and
        /// nothing opens.
        /// </summary>
        public async Task ExecuteSelectedDailyEventCommand(DailyEventSearch model)
        {
            if (model == null)
            {
                return;
            }
            await DisplayLoadingAsync("Loading...");

            // The local sync table is checked first; a record found there opens without contacting
            // the server.
            TELRETIA.Portable.DTO.DailyEvent.DailyEvent dailyEvent = _dailyEventData.GetSyncTableDailyEventById(model.Id);

            if (dailyEvent != null)
            {
                await PushPageModelAsync<DailyEventTabbedPageModel>(dailyEvent);
            }
            else
            {
                // In offline mode, a record missing from the local table opens nothing and shows
                // no message.
                if (!OfflineManager.IsOfflineMode)
                {
                    try
                    {
                        await _dailyEventData.PullDailyEventById(model.Id.Value);
                    }
                    catch (Exception)
                    {
                        ErrorToastNotification("Unable to open. Please contact your administrator.", 3);
                    }
                    // The local table is read again whether the pull succeeded or failed; only a
                    // record now present is opened.
                    dailyEvent = _dailyEventData.GetSyncTableDailyEventById(model.Id);
                    if (dailyEvent != null)
                    {
                        await PushPageModelAsync<DailyEventTabbedPageModel>(dailyEvent);
                    }
                }
            }
            DismissLoading();
        }

        private async Task LoadDailyEvents()
        {
            // The request reflects the current filters and _currentPage, so paging only has to
            // change the counter before calling this.
            DailyEventRequest searchReq = SetupRequestObject();

            if (OfflineManager.IsOfflineMode)
            {
                List<TELRETIA.Portable.DTO.DailyEvent.DailyEvent> dailyEvents =
                    await _dailyEventData.GetOfflineDailyEventsByFilterIds(searchReq);
                
                // A null or empty offline result returns early and leaves the current list as it
                // is; after ReverseInit that list is the freshly reset empty one.
                if (dailyEvents == null || dailyEvents.Count < 1)
                {
                    return;
                }

                // Rows are converted and permission-filtered before sorting.
                DailyEventList = ConvertOfflineToModelList(dailyEvents);
                SortDailyEvents();
            }
            else if (ConnectivityManager.IsConnected)
            {
                // When neither offline mode nor a connection applies, nothing is loaded and the
                // list stays unchanged.
                await SearchDailyEventsOnline(searchReq);
            }
        }

        private async Task SearchDailyEventsOnline(DailyEventRequest request)
        {
            if (!_hasRecordsToLoad)
            {
                return;
            }
            var searchResponse = await _dailyEventData.GetDailyEventsByFilterIds(request);
            // Later pages are added to the existing list in place. The sort that follows builds a
            // new list and assigns it through the property. For example, page 3 with 0 results
            // shows the info toast, sets the flag to false and leaves _currentPage at 3.
            if (_currentPage > 1)
            {
                if (searchResponse?.Results?.Count > 0)
                {
                    DailyEventList.AddRange(searchResponse.Results);
                }
                else
                {
                    InfoToastNotification(NotificationResources.InfoNoMoreRecordsAvailable);
                    _hasRecordsToLoad = false;
                }
            }
            else
            {
                // A null response or null Results gives an empty list.
                DailyEventList = searchResponse?.Results ?? new List<DailyEventSearch>();
            }

            if (DailyEventList.Count > 0)
            {
                SortDailyEvents();
            }
        }

        private DailyEventRequest SetupRequestObject()
        {
            var request = new DailyEventRequest
            {
                Start = DailyEventFilters.StartDateTime,
                End = DailyEventFilters.EndDateTime,
                GroupId = DailyEventFilters.GroupId,
                UserId = DailyEventFilters.OfficerId,
                IncludeDeletedInSearchResults = DailyEventFilters.IncludeDeleted,
                ActivityTypeId = DailyEventFilters.ActivityTypeId,
                LocationId = DailyEventFilters.LocationId,
                Page = _currentPage
            };
            return request;
        }
        
        /// <summary>
        /// Sorts the whole accumulated list, not just the newest page. SortByText must exactly
        /// match one of five labels, otherwise the order is left unchanged; IsDescending picks the
        /// direction. For example, descending with "Start Date" puts the latest start first.
        /// </summary>
        private void SortDailyEvents()
        {
            if (DailyEventFilters.IsDescending)
            {
                if (DailyEventFilters.SortByText.Equals("Start Date"))
                    DailyEventList = DailyEventList.OrderByDescending(d => d.StartDateTime).ToList();
                else if (DailyEventFilters.SortByText.Equals("End Date"))
                    DailyEventList = DailyEventList.OrderByDescending(d => d.EndDateTime).ToList();
                else if (DailyEventFilters.SortByText.Equals("Activity Type"))
                    DailyEventList = DailyEventList.OrderByDescending(d => d.DailyEventType).ToList();  
                else if (DailyEventFilters.SortByText.Equals("Officer"))
                    DailyEventList = DailyEventList.OrderByDescending(d => d.OfficerFullname).ToList();  
                else if (DailyEventFilters.SortByText.Equals("Location"))
                    DailyEventList = DailyEventList.OrderByDescending(d => d.Location).ToList();  
            }
            else
            {
                if (DailyEventFilters.SortByText.Equals("Start Date"))
                    DailyEventList = DailyEventList.OrderBy(d => d.StartDateTime).ToList();
                else if (DailyEventFilters.SortByText.Equals("End Date"))
                    DailyEventList = DailyEventList.OrderBy(d => d.EndDateTime).ToList();
                else if (DailyEventFilters.SortByText.Equals("Activity Type"))
                    DailyEventList = DailyEventList.OrderBy(d => d.DailyEventType).ToList();  
                else if (DailyEventFilters.SortByText.Equals("Officer"))
                    DailyEventList = DailyEventList.OrderBy(d => d.OfficerFullname).ToList();  
                else if (DailyEventFilters.SortByText.Equals("Location"))
                    DailyEventList = DailyEventList.OrderBy(d => d.Location).ToList();  
            }
        }

        /// <summary>
        /// Each offline record becomes a list row. Activity type text comes from the "ActivityType"
        /// dictionary for the record's group, and officer name and location come from local
        /// lookups. A missing EventEnd falls back to EventStart, so such a row shows the same start
        /// and end time.
        /// </summary>
        private List<DailyEventSearch> ConvertOfflineToModelList(List<TELRETIA.Portable.DTO.DailyEvent.DailyEvent> dailyEvents)
        {
            var modelList = new List<DailyEventSearch>();
            
            foreach (TELRETIA.Portable.DTO.DailyEvent.DailyEvent model in dailyEvents)
            {
                var act = _dictionaryData.GetDictionaryValueFromId(model.ActivityTypeId, model.GroupId, "ActivityType");
                var officer = _userData.GetUserFullNameById(model.UserId);
                var location =  _locationData.GetLocationFullStringById(model.LocationId);
                
                modelList.Add(new DailyEventSearch
                {
                    Id = model.DailyEventId,
                    DailyEventType = act,
                    Recorder = model.Recorder,
                    GroupId = model.GroupId.Value,
                    StartDateTime = model.EventStart,
                    EndDateTime = model.EventEnd ?? model.EventStart,
                    OfficerFullname = officer,
                    Location = location,
                    ReferenceId = model.ReferenceId,
                });
            }
            
            modelList = VerifyPermission(modelList);
            
            return modelList;
        }

        /// <summary>
        /// A row is kept when the user has reader permission in its group. Otherwise it is kept
        /// only if its Recorder equals the current user's id, so with no stored user those rows are
        /// all dropped. For example, a row recorded by user 7 in a group without reader rights
        /// stays only when user 7 is signed in.
        /// </summary>
        private List<DailyEventSearch> VerifyPermission(List<DailyEventSearch> dailyEvents)
        { 
            List<DailyEventSearch> updatedList = new List<DailyEventSearch>();
            User user = _userData.GetUser();
            
            foreach (DailyEventSearch model in dailyEvents)
            {
                if (!CheckIfUserCanViewOtherOfficers(model.GroupId))
                {
                    if (user == null  || model.Recorder != user.Id)
                    {
                        continue;
                    }
                }
                updatedList.Add(model);
            }

            return updatedList;
        }
        
        /// <summary>
        /// A missing permission record counts as no permission; otherwise IsReader decides.
        /// </summary>
        public bool CheckIfUserCanViewOtherOfficers(int groupId)
        {
            Permission permission = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.DailyEvent, groupId);
            return permission != null && permission.IsReader;
        }
    }
}
