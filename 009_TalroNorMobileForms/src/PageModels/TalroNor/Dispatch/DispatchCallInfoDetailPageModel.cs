/*
 * Drives a dispatch call detail screen. It loads one call either from a list item or from
 * push-notification parameters, fetching it from the server when online and using the data as
 * handed in when offline, then flattens it into the Items list the page binds to. Setting
 * DispatchCallInfo calls RefreshUI, which rebuilds a DispatchCallInfoTimeModel from the dispatched
 * officer record and rewires its PropertyChanged handler. Edits to the en route, arrival and
 * cleared times are checked for chronological order and rolled back if they fail; otherwise they
 * are written to the cache and, when online, synced to the server before the UI is rebuilt. After
 * loading, each contact is looked up to collect cautions and trespasses, and the cautions page
 * opens by itself on the first appearance when any are found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TELRETIA.Dto;
using Common.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Models.TalroNor;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DTO;
using TELRETIA.Portable.DTO.Dispatch;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch
{
    public class DispatchCallInfoDetailPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler
    {
        #region private properties

        private readonly IDispatchCallInfoFactory _dispatchCallInfoFactory;
        private readonly IDispatchCallInfoData _dispatchCallInfoData;

        private readonly IContactData _contactData;

        /// <summary>
        /// Officer record that the time model edits and that Sync writes to the cache and server;
        /// UpdateDispatchCallInfoTime reloads it, and its id filters DispatchedOfficerTimesUpdated
        /// events.
        /// </summary>
        private DispatchedOfficer _dispatchedOfficerDto;

        /// <summary>
        /// Separately fetched officer record whose times are written back into the time model when
        /// an edited time fails IsValid.
        /// </summary>
        private DispatchedOfficer _originalDispatchedOfficerDto;

        private DispatchCallInfoModel _dispatchCallInfo;

        /// <summary>
        /// Filled by SetHasCautions with only those contacts that have at least one caution or
        /// trespass, and handed to the cautions page.
        /// </summary>
        private List<DispatchContactModel> _dispatchContactCautionList = new List<DispatchContactModel>();

        private DispatchCallInfoTimeModel _dispatchCallInfoTime;

        private bool _isOffline;

        private DateTime _lastUpdatedDate;

        private List<object> _items;

        private bool _isRemovedLabelVisible;

        private bool _hasCautions;

        /// <summary>
        /// Set at the start of Init and cleared by OnAppearing once the cautions page has been
        /// opened, so that automatic opening happens once per visit.
        /// </summary>
        private bool _isInitializing;

        #endregion

        #region public properties

        /// <summary>
        /// Boolean indicating that this dispatch call has at least one contact with a caution or trespass. Elements with a flag of true will change color on the page
        /// so that the user knows that detail should be opened to see these warnings.
        /// </summary>
        public bool HasCautions
        {
            get => _hasCautions;
            set
            {
                if (_hasCautions != value)
                {
                    _hasCautions = value;
                    RaisePropertyChanged("HasCautions");
                }
            }
        }

        /// <summary>
        /// Contact caution list represents a dispatch contact and their cautions and/or trespasses.
        /// </summary>
        public List<DispatchContactModel> DispatchContactCautionList
        {
            get => _dispatchContactCautionList;
            set
            {
                _dispatchContactCautionList = value;
                RaisePropertyChanged("DispatchContactCautionList");
            }
        }

        public bool IsRemovedLabelVisible
        {
            get => _isRemovedLabelVisible;
            set
            {
                _isRemovedLabelVisible = value;
                RaisePropertyChanged("IsRemovedLabelVisible");
            }
        }

        public List<object> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        public DispatchCallInfoModel DispatchCallInfo
        {
            get => _dispatchCallInfo;
            set
            {
                _dispatchCallInfo = value;
                RaisePropertyChanged("DispatchCallInfo");
                // Each new call rebuilds the time model and Items, so assigning this property is
                // how a loaded call reaches the screen; when the value is null, RefreshUI leaves
                // Items empty.
                RefreshUI();
            }
        }

        public DispatchCallInfoTimeModel DispatchCallInfoTime
        {
            get => _dispatchCallInfoTime;
            set
            {
                _dispatchCallInfoTime = value;
                RaisePropertyChanged("DispatchCallInfoTime");
            }
        }

        public DateTime LastUpdatedDate
        {
            get => _lastUpdatedDate;
            set
            {
                _lastUpdatedDate = value;
                RaisePropertyChanged("LastUpdatedDate");
            }
        }

        public bool IsOffline
        {
            get => _isOffline;
            set
            {
                _isOffline = value;
                RaisePropertyChanged("IsOffline");
            }
        }

        public ICommand RefreshCommand { get; private set; }
        public ICommand GoToMapCommand { get; private set; }
        public ICommand SetEnRouteTimeCommand { get; private set; }
        public ICommand ClearEnRouteTimeCommand { get; private set; }
        public ICommand SetArrivalTimeCommand { get; private set; }
        public ICommand ClearArrivalTimeCommand { get; private set; }
        public ICommand SetCompletedTimeCommand { get; private set; }
        public ICommand ClearCompletedTimeCommand { get; private set; }
        public ICommand OpenCautionsCommand { get; set; }


        #endregion

        #region constructor

        public DispatchCallInfoDetailPageModel(IDispatchCallInfoFactory dispatchCallInfoFactory, IDispatchCallInfoData dispatchCallInfoData, IContactData contactData)
        {
            _dispatchCallInfoFactory = dispatchCallInfoFactory;
            _dispatchCallInfoData = dispatchCallInfoData;
            _contactData = contactData;

            CloseCommand = GetTapCommand(ExecuteCloseCommand);

            RefreshCommand = GetTapCommandAsync(ExecuteRefreshCommand);
            GoToMapCommand = GetTapCommandAsync(ExecuteGoToMapCommand);
            SetEnRouteTimeCommand = GetTapCommand(ExecuteSetEnRouteTimeCommand);
            ClearEnRouteTimeCommand = GetTapCommand(ExecuteClearEnRouteTimeCommand);
            SetArrivalTimeCommand = GetTapCommand(ExecuteSetArrivalTimeCommand);
            ClearArrivalTimeCommand = GetTapCommand(ExecuteClearArrivalTimeCommand);
            SetCompletedTimeCommand = GetTapCommand(ExecuteSetCompletedTimeCommand);
            ClearCompletedTimeCommand = GetTapCommand(ExecuteClearCompletedTimeCommand);
            OpenCautionsCommand = GetTapCommand(ExecuteOpenCautionsCommand);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Accepts either a DispatchCallInfoModel or a push-notification dictionary. Any other data
        /// leaves DispatchCallInfo unset, and SetHasCautions then returns false.
        /// </summary>
        public async Task Init(object data)
        {
            Analytics.TrackEvent("Dispatch Call Info Detail Opened");
            _isInitializing = true; // used to know that we just arrived on the detail page and should navigate to cautions if they exist.

            IsOffline = base.OfflineManager.IsOfflineMode;

            if (data is DispatchCallInfoModel dispatchCallModel)
            {
                // Offline, the passed model is shown as it is, and its dispatched time is shown as
                // the last updated date because no fresh copy can be fetched.
                if (base.OfflineManager.IsOfflineMode)
                {
                    DispatchCallInfo = dispatchCallModel;
                    LastUpdatedDate = DispatchCallInfo.DispatchedDateTime;
                }
                else
                {
                    // Online, the call is refetched by user id and call id; if the server no
                    // longer returns it, UpdateDispatchCallInfoFromServer closes this page.
                    await UpdateDispatchCallInfoFromServer(dispatchCallModel.UserId, dispatchCallModel.DispatchCallId);
                }
            }
            else if (data is IDictionary<string, string> pushNotificationParameters) // push notification args.
            {
                if (base.OfflineManager.IsOfflineMode)
                {
                    // The factory turns the push parameters into a model, and a removal notice
                    // also drops the call from the local cache.
                    DispatchCallInfo = _dispatchCallInfoFactory.Create(pushNotificationParameters, _dispatchCallInfoData);
                    LastUpdatedDate = DispatchCallInfo.DispatchedDateTime;
                    if (DispatchCallInfo.Action == DispatchNotificationAction.DispatchOfficerRemoved.ToString())
                        _dispatchCallInfoData.RemoveFromCache(DispatchCallInfo.UserId, DispatchCallInfo.DispatchCallId);
                }
                else
                {
                    // A missing key leaves its variable null, and Convert.ToInt32 turns a null
                    // string into 0.
                    pushNotificationParameters.TryGetValue("userId", out var userId);
                    pushNotificationParameters.TryGetValue("callId", out var callId);
                    pushNotificationParameters.TryGetValue("dispatchedAction", out var dispatchedAction);

                    if (dispatchedAction == DispatchNotificationAction.DispatchOfficerRemoved.ToString())
                    {
                        // The removed case is built from the notification itself rather than from
                        // the server. The setter's RefreshUI creates DispatchCallInfoTime, which
                        // is why the next line can use it.
                        DispatchCallInfo = _dispatchCallInfoFactory.Create(pushNotificationParameters, _dispatchCallInfoData);

                        DispatchCallInfoTime.IsCompleted = true; // if removed from the call, the officer times are not allowed to be updated

                        _dispatchCallInfoData.RemoveFromCache(DispatchCallInfo.UserId, DispatchCallInfo.DispatchCallId);
                    }
                    else
                    {
                        await UpdateDispatchCallInfoFromServer(Convert.ToInt32(userId), Convert.ToInt32(callId));
                    }
                }
                // Only the push branch sets this flag; when it is true, ExecuteRefreshCommand
                // skips server refreshes.
                IsRemovedLabelVisible = DispatchCallInfo?.Action == DispatchNotificationAction.DispatchOfficerRemoved.ToString();
            }

            // Runs after DispatchCallInfo is loaded because it reads the call's contacts.
            this.HasCautions = await this.SetHasCautions();
        }

        public override void OnPushed()
        {
            // The handler stays subscribed while the page is on the navigation stack and is
            // removed in OnPopped so it does not outlive the page.
            _dispatchCallInfoData.DispatchedOfficerTimesUpdated += HandleDispatchedOfficerTimesUpdated;
        }

        public override void OnPopped()
        {
            _dispatchCallInfoData.DispatchedOfficerTimesUpdated -= HandleDispatchedOfficerTimesUpdated;
        }

        private void HandleDispatchedOfficerTimesUpdated(object sender, int dispatchedOfficerId)
        {
            // Reacts only to updates for the officer currently shown. The refresh task is not
            // awaited, so the handler returns before the refresh finishes.
            if (dispatchedOfficerId == this._dispatchedOfficerDto.DispatchedOfficerId)
            {
                ExecuteRefreshCommand();
            }
        }

        public void ExecuteOpenCautionsCommand()
        {
            // The modal cautions page receives the filtered list built by SetHasCautions.
            this.PushModalPageModel<ContactCautionListPageModel>(DispatchContactCautionList);
        }

        public void ExecuteCloseCommand()
        {
            PopModalPageModel();
        }

        public async Task ExecuteRefreshCommand()
        {
            // ExecuteIfNotBusy wraps the refresh. Nothing is fetched when no call is loaded, when
            // the officer was removed from the call, or when the app is offline.
            await ExecuteIfNotBusy(async () =>
            {
                if (this.DispatchCallInfo != null && !IsRemovedLabelVisible && !base.OfflineManager.IsOfflineMode)
                    await UpdateDispatchCallInfoFromServer(this.DispatchCallInfo.UserId, this.DispatchCallInfo.DispatchCallId);
            });
        }

        public async Task ExecuteGoToMapCommand()
        {
            // The map page model is resolved with the current call and wrapped in its own
            // NavigationPage before being pushed modally.
            var mapPageModel = ResolvePageModel<DispatchCallInfoMapPageModel>(DispatchCallInfo);
            await PushModalPageAsync(new NavigationPage(mapPageModel));
        }

        public void ExecuteSetEnRouteTimeCommand()
        {
            // The candidate time is checked against the other two stored times before it is
            // assigned. If the time model reports the change,
            // HandleDispatchCallInfoTimePropertyChanged validates it again and syncs.
            if (IsValid(GetNow(), DispatchCallInfoTime.ArrivalTime, DispatchCallInfoTime.CompletedTime))
            {
                DispatchCallInfoTime.EnRouteTime = GetNow();
            }
        }

        public void ExecuteClearEnRouteTimeCommand()
        {
            // Clearing is not checked here, because a null time takes part in no IsValid
            // comparison.
            DispatchCallInfoTime.EnRouteTime = null;
        }

        public void ExecuteSetArrivalTimeCommand()
        {
            if (IsValid(DispatchCallInfoTime.EnRouteTime, GetNow(), DispatchCallInfoTime.CompletedTime))
            {
                DispatchCallInfoTime.ArrivalTime = GetNow();
            }
        }

        public void ExecuteClearArrivalTimeCommand()
        {
            DispatchCallInfoTime.ArrivalTime = null;
        }


        public void ExecuteSetCompletedTimeCommand()
        {
            if (IsValid(DispatchCallInfoTime.EnRouteTime, DispatchCallInfoTime.ArrivalTime, GetNow()))
            {
                DispatchCallInfoTime.CompletedTime = GetNow();
            }
        }

        public void ExecuteClearCompletedTimeCommand()
        {
            DispatchCallInfoTime.CompletedTime = null;
        }

        #endregion

        #region private methods

        private async Task<bool> SetHasCautions()
        {
            // Offline, the entity lookups cannot run, so no cautions are reported; a null call or
            // a null contact list counts as zero contacts.
            if (base.OfflineManager.IsOfflineMode || (DispatchCallInfo?.DispatchCallInfoContacts?.Count ?? 0) == 0)
                return false; // set to false. No caution model will be visible

            var foundCautions = false;
            foreach (var contact in DispatchCallInfo.DispatchCallInfoContacts)
            {
                // One entity lookup per contact, awaited one after another, so the total time
                // grows with the number of contacts.
                var model = await this.MapToContactModel(contact); // this data comes from TelreTia and not push notification.
                // Null collections fail these comparisons, so a contact is added only if at least
                // one of its cautions or trespass lists is non-empty.
                if (model.MasterUseCautions?.Count > 0 || model.EntityUseCautions?.Count > 0 || model.Trespasses?.Count > 0)
                {
                    this.DispatchContactCautionList.Add(model);
                    foundCautions = true;
                }
            }

            return foundCautions;
        }

        private async Task<DispatchContactModel> MapToContactModel(DispatchCallInfoContact contact)
        {
            // Only the identifying and contact fields are copied here; cautions and trespasses are
            // filled in afterwards from the entity lookup.
            var model = new DispatchContactModel
            {
                fk_DispatchCallId = contact.fk_DispatchCallId,
                ContactType = contact.ContactType,
                ContactPhoneNumber = contact.ContactPhoneNumber,
                ContactName = contact.ContactName,
                fk_EntityId = contact.fk_EntityId
            };

            return await this.SetCautionsAndTrespasses(model);
        }

        private async Task<DispatchContactModel> SetCautionsAndTrespasses(DispatchContactModel model)
        {
            if (!base.OfflineManager.IsOfflineMode)
            {
                // If the entity is null, all three lists stay null.
                var entity = await this._contactData.GetEntityByIdAsync(model.fk_EntityId);
                model.MasterUseCautions = entity?.MasterName?.UseCaution;
                model.EntityUseCautions = entity?.UseCaution;
                model.Trespasses = entity?.Trespasses;
            }

            return model;
        }

        private DateTime GetNow()
        {
            // to get rid of milliseconds.
            var now = DateTime.Now;
            // Example: 14:32:07.845 becomes 14:32:07.000. The Kind is not carried over, so the
            // result is Unspecified.
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }

        private async Task UpdateDispatchCallInfoFromServer(int userId, int dispatchCallId)
        {
            // A null result is treated as the call no longer existing for this user.
            var dispatchCallInfoDto = await _dispatchCallInfoData.RetrieveSingleDispatchCallInfoFromServer(userId, dispatchCallId);

            if (dispatchCallInfoDto != null)
            {
                DispatchCallInfo = _dispatchCallInfoFactory.Create(dispatchCallInfoDto);
                // Records when this successful fetch happened, not when the call was dispatched.
                LastUpdatedDate = DateTime.Now;
            }
            else
            {
                // The stale cache entry is dropped first, then the calling list reloads from the
                // cache so it no longer shows the call, then the user is told, and finally this
                // page closes.
                _dispatchCallInfoData.RemoveFromCache(userId, dispatchCallId);

                if (PreviousPageModel is IDispatchCallInfoListPageModel pageModel)
                    pageModel.LoadDispatchCallListFromCache();

                ErrorToastNotification("This Security Call is not available anymore.", 3);

                PopModalPageModel();
            }
        }


        private void UpdateDispatchCallInfoTime(int dispatchCallId)
        {
            // The old model's handler is detached before the model is replaced, so edits on a
            // discarded model no longer trigger syncs.
            if (DispatchCallInfoTime != null)
            {
                DispatchCallInfoTime.PropertyChanged -= this.HandleDispatchCallInfoTimePropertyChanged;
            }

            // Both records are read from the data layer for the same call id. The first keeps the
            // values to roll back to; the second is handed to the new time model and later saved
            // by Sync.
            _originalDispatchedOfficerDto = _dispatchCallInfoData.GetDispatchedOfficer(dispatchCallId);
            _dispatchedOfficerDto = _dispatchCallInfoData.GetDispatchedOfficer(dispatchCallId) ;

            DispatchCallInfoTime = new DispatchCallInfoTimeModel(_dispatchedOfficerDto, this.DispatchCallInfo)
;
            DispatchCallInfoTime.PropertyChanged += this.HandleDispatchCallInfoTimePropertyChanged;
        }

        /// <summary>
        /// After any one of the three times changes, all three are checked together. A failed check
        /// writes the original stored value back into the changed property and skips the sync.
        /// Other property names leave isValid false, so they never sync. Example: with ordering
        /// enforced, en route 10:00 and cleared 10:30, setting arrival to 10:45 shows a warning and
        /// restores the original arrival time.
        /// </summary>
        private async void HandleDispatchCallInfoTimePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var isValid = false;

            switch (e.PropertyName)
            {
                case nameof(DispatchCallInfoTime.EnRouteTime):
                    isValid = IsValid(DispatchCallInfoTime.EnRouteTime, DispatchCallInfoTime.ArrivalTime, DispatchCallInfoTime.CompletedTime);
                    if (!isValid)
                        DispatchCallInfoTime.EnRouteTime = _originalDispatchedOfficerDto.EnRouteTime;
                    break;
                case nameof(DispatchCallInfoTime.ArrivalTime):
                    isValid = IsValid(DispatchCallInfoTime.EnRouteTime, DispatchCallInfoTime.ArrivalTime, DispatchCallInfoTime.CompletedTime);
                    if (!isValid)
                        DispatchCallInfoTime.ArrivalTime = _originalDispatchedOfficerDto.ArrivalTime;
                    break;
                case nameof(DispatchCallInfoTime.CompletedTime):
                    isValid = IsValid(DispatchCallInfoTime.EnRouteTime, DispatchCallInfoTime.ArrivalTime, DispatchCallInfoTime.CompletedTime);
                    if (!isValid)
                        DispatchCallInfoTime.CompletedTime = _originalDispatchedOfficerDto.CompletedTime;
                    break;
            }

            if (isValid)
                await Sync();
        }

        private async Task Sync(bool displayFeedbackToast = true)
        {
            var hasSyncError = false;
            try
            {
                // The cache is written first so the edit is kept locally even when offline; the
                // server sync for this user and call runs only when online.
                await _dispatchCallInfoData.UpdateInsertDispatchedOfficerInCache(_dispatchedOfficerDto);
                if (!base.OfflineManager.IsOfflineMode)
                    await _dispatchCallInfoData.SyncSingleDispatchCall(_dispatchedOfficerDto.UserId, _dispatchedOfficerDto.DispatchCallId);
            }
            catch (Exception e)
            {
                hasSyncError = true;
                // On failure, ProcessSyncException handles the error and no success toast is
                // shown.
                ProcessSyncException(e);
            }

            if (!hasSyncError & displayFeedbackToast)
                SuccessToastNotification(Common.Mobile.Resources.NotificationResources.SuccessSavedSuccessfully);

            // Runs whether or not the sync failed; it reloads the officer record and rebuilds the
            // time model, so later edits start from the stored values.
            RefreshUI();
        }


        private void RefreshUI()
        {
            if (DispatchCallInfo != null)
            {
                UpdateDispatchCallInfoTime(DispatchCallInfo.DispatchCallId);

                // The page binds one flat list in this order: the call, the time model, an
                // optional Contacts header followed by the contacts, and an optional Notes header
                // followed by the notes. Example: two contacts and no notes give five items.
                var items = new List<object>
                {
                    DispatchCallInfo,
                    DispatchCallInfoTime
                };

                if (DispatchCallInfo.DispatchCallInfoContacts?.Count > 0)
                {
                    items.Add(new DispatchCallInfoSectionModel { Title = "Contacts" });
                    DispatchCallInfo.DispatchCallInfoContacts.ForEach(c =>
                    {
                        items.Add(c);
                    });
                }

                if (DispatchCallInfo.DispatchCallInfoNotes?.Count > 0)
                {
                    items.Add(new DispatchCallInfoSectionModel { Title = "Notes" });
                    DispatchCallInfo.DispatchCallInfoNotes.ForEach(n =>
                    {
                        items.Add(n);
                    });
                }

                Items = items;
            }
            else
            {
                Items = new List<object>();
            }
        }

        private bool IsValid(DateTime? enRouteTime, DateTime? arrivalTime, DateTime? completedTime)
        {
            // The checks apply unless the call explicitly disables them; with no loaded call the
            // comparison is false and the checks still run.
            if (DispatchCallInfo?.EnforceChronological == false) return true;

            // Each test uses a strict greater-than, so equal times pass. Example: en route 10:05
            // with arrival 10:00 fails here with the first warning.
            if (enRouteTime != null && arrivalTime != null && enRouteTime.Value > arrivalTime.Value)
            {
                WarningToastNotification($"EnRoute Date/Time must be less than Arrival Date/Time", 3);
                return false;
            }

            if (enRouteTime != null && completedTime != null && enRouteTime.Value > completedTime.Value)
            {
                WarningToastNotification($"EnRoute Date/Time must be less than Cleared Date/Time", 3);
                return false;
            }

            if (arrivalTime != null && completedTime != null && arrivalTime.Value > completedTime.Value)
            {
                WarningToastNotification($"Arrival Date/Time must be less than Cleared Date/Time", 3);
                return false;
            }

            return true;
        }

        void IPageLifeCycleEventHandler.OnAppearing()
        {
            // Removing before adding keeps a single subscription even when OnAppearing runs
            // repeatedly, because removing a handler that is not attached does nothing.
            if (DispatchCallInfoTime != null)
            {
                DispatchCallInfoTime.PropertyChanged -= this.HandleDispatchCallInfoTimePropertyChanged;
                DispatchCallInfoTime.PropertyChanged += this.HandleDispatchCallInfoTimePropertyChanged;
            }

            // Opens the cautions page automatically after Init. The flag is cleared only when the
            // page is actually opened, so a later appearance can still trigger it if cautions were
            // not found the first time.
            if (this._isInitializing && !base.OfflineManager.IsOfflineMode && this.HasCautions)
            {
                this.ExecuteOpenCautionsCommand();
                this._isInitializing = false;
            }
        }

        void IPageLifeCycleEventHandler.OnDisappearing()
        {
            if (DispatchCallInfoTime != null)
            {
                // Detaching while the page is hidden stops edits from syncing while another page
                // is on top; OnAppearing reattaches the handler.
                DispatchCallInfoTime.PropertyChanged -= this.HandleDispatchCallInfoTimePropertyChanged;
            }
        }

        #endregion
    }
}
