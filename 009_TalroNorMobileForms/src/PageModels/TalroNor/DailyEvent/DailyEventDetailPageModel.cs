/*
 * A view model for the detail tab of a daily event. It edits the parent page model's
 * DailyEventModel in place: selection commands write the event type, locations, street direction
 * and street type straight into it. Init first calls the loader for the event type, street
 * direction and street type lists. It then sets the primary and secondary location texts. Setting
 * the primary location also chooses between the multi-field address editor and a single address
 * label, and builds that label using names from the direction and street type lists. The case
 * report command pulls any linked report when online and opens the case report page with it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using TELRETIA.Mobile.Core.Services.TalroNor;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    /// <summary>
    /// Detail tab of a daily event: type, times, locations and address, pass-down and the related
    /// case report. It edits the parent tabbed page's DailyEventModel in place.
    /// </summary>
    public class DailyEventDetailPageModel : TalroNorBasePageModel
    {
        private readonly ILocationData _locationData;
        private readonly ICaseReportData _caseReportData;
        private readonly IUserPermissionData _userPermissionData;
        private string _currentLocation = string.Empty;
        private string _currentSecondaryLocation = string.Empty;
        private bool _isMultiFieldLocationVisible;
        private bool _isSpecificLocationVisible;

        /// <summary>
        /// The cast throws if the page model that opened this one is of another type; every member
        /// below that uses Parent depends on it.
        /// </summary>
        public DailyEventTabbedPageModel Parent => (DailyEventTabbedPageModel)PreviousPageModel;

        /// <summary>
        /// This setter and the three below raise PropertyChanged only when the value really
        /// changes.
        /// </summary>
        public string CurrentLocation
        {
            get => _currentLocation;
            set
            {
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    RaisePropertyChanged(nameof(CurrentLocation));
                }
            }
        }

        public string CurrentSecondaryLocation
        {
            get => _currentSecondaryLocation;
            set
            {
                if (_currentSecondaryLocation != value)
                {
                    _currentSecondaryLocation = value;
                    RaisePropertyChanged(nameof(CurrentSecondaryLocation));
                }
            }
        }

        public bool IsMultiFieldLocationVisible
        {
            get => _isMultiFieldLocationVisible;
            set
            {
                if (_isMultiFieldLocationVisible != value)
                {
                    _isMultiFieldLocationVisible = value;
                    RaisePropertyChanged(nameof(IsMultiFieldLocationVisible));
                }
            }
        }

        public bool IsSpecificLocationVisible
        {
            get => _isSpecificLocationVisible;
            set
            {
                if (_isSpecificLocationVisible != value)
                {
                    _isSpecificLocationVisible = value;
                    RaisePropertyChanged(nameof(IsSpecificLocationVisible));
                }
            }
        }

        /// <summary>
        /// A missing login data or flag counts as false.
        /// </summary>
        public bool HasSecondaryLocation => LoginData?.HasDailyEventSecondaryLocation == true;

        /// <summary>
        /// Pass-down controls show only with the pass-down module and create rights in the event's
        /// group.
        /// </summary>
        public bool IsPassDownLogCreator => LoginData?.HasPassDownLog == true
                                            && _userPermissionData.GetUserRolePermission(ZenmerelModuleType.PassDownLog, Parent.DailyEventGroupId)?.IsCreator == true;

        /// <summary>
        /// The case report link shows only when the server supports it.
        /// </summary>
        public bool IsCaseReportVisible => Parent.HasCaseReportIntegrationSupport;

        /// <summary>
        /// Read from the case report service each time the binding asks for it.
        /// </summary>
        public string CaseReportButtonText => _caseReportData.GetCaseReportModuleName();

        /// <summary>
        /// These lists are filled by Init; the address label looks up direction and street type
        /// names in the last two.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> DailyEventTypeList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetDirectionList { get; } = new ObservableRangeCollection<AutoCompleteObject>();
        public ObservableRangeCollection<AutoCompleteObject> StreetTypeList { get; } = new ObservableRangeCollection<AutoCompleteObject>();

        public ICommand DailyEventTypeSelectedCommand { get; private set; }
        public ICommand LocationSelectedCommand { get; private set; }
        public ICommand SecondaryLocationSelectedCommand { get; private set; }
        public ICommand StreetDirectionSelectedCommand { get; private set; }
        public ICommand StreetTypeSelectedCommand { get; private set; }
        public ICommand CaseReportCommand { get; private set; }

        public DailyEventDetailPageModel(ILocationData locationData, ICaseReportData caseReportData, IUserPermissionData userPermissionData)
        {
            _locationData = locationData;
            _caseReportData = caseReportData;
            _userPermissionData = userPermissionData;

            // The selection commands assign straight into the shared model, so the other tabs of
            // the same event see the change.
            DailyEventTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(e => Parent.DailyEventModel.DailyEventType = e);
            LocationSelectedCommand = GetTapCommand<ITreeNode>(ExecuteLocationSelectedCommand);
            SecondaryLocationSelectedCommand = GetTapCommand<ITreeNode>(ExecuteSecondaryLocationSelectedCommand);
            StreetDirectionSelectedCommand = GetTapCommand<AutoCompleteObject>(e => Parent.DailyEventModel.LocationAddressModel.StreetDirection = e);
            StreetTypeSelectedCommand = GetTapCommand<AutoCompleteObject>(e => Parent.DailyEventModel.LocationAddressModel.StreetType = e);
            CaseReportCommand = GetTapCommandAsync(ExecuteCaseReportCommand);
        }

        public void Init()
        {
            LoadAutoCompleteListValues(DailyEventTypeList, "ActivityType", Parent.DailyEventGroupId);
            // The lists are loaded before SetLocationById runs, because the address label built
            // there looks up direction and street type names in them.
            LoadAutoCompleteListValues(StreetDirectionList, "Direction", -1);
            LoadAutoCompleteListValues(StreetTypeList, "C_StreetType", -1);

            SetLocationById(Parent.DailyEventModel.LocationId);
            // True marks the secondary location, which sets only its text and leaves the address
            // alone.
            SetLocationById(Parent.DailyEventModel.SecondaryLocationId, true);
        }

        /// <summary>
        /// Opens the page that links the event to a case report, with the linked report when there
        /// is one.
        /// </summary>
        public async Task ExecuteCaseReportCommand()
        {
            Analytics.TrackEvent("Daily Event Case Report Tapped");

            // Stays null when no report is linked, and the add page is opened with null.
            CaseReport caseReport = null;
            var reportId = Parent.DailyEventModel.ReportId;
            if (reportId.HasValue)
            {
                DisplayLoading("Loading...");
                caseReport = await GetCaseReportAsync(reportId.Value);
                DismissLoading();
            }

            await PushPageModelAsync<CaseReportAddPageModel>(caseReport);
        }

        /// <summary>
        /// Online, the report is pulled first; either way it is read from the sync tables, so it is
        /// null when it is not stored on the device.
        /// </summary>
        public async Task<CaseReport> GetCaseReportAsync(Guid reportId)
        {
            if (!OfflineManager.IsOfflineMode)
            {
                // In offline mode there is no pull, and only a copy already stored on the device
                // can be returned.
                await _caseReportData.PullSingleCaseReportAndData(reportId);
            }

            return _caseReportData.RetrieveCaseReportDetailsFromSyncTables(reportId);
        }

        public bool UserCanViewOtherOfficers(int groupId)
        {
            var permission = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.CaseReport, groupId);
            // No permission entry for the group gives false, the same as an entry without read
            // rights.
            return permission != null && permission.IsReader;
        }

        public void ExecuteLocationSelectedCommand(ITreeNode e)
        {
            // The node must carry an Id; reading Value on a null Id throws.
            CurrentLocation = e.FullString;
            Parent.DailyEventModel.LocationId = e.Id.Value;
            // Choosing a primary location also rebuilds the address shown for it.
            SetLocationAddressByLocationId(e.Id.Value);
        }

        public void ExecuteSecondaryLocationSelectedCommand(ITreeNode e)
        {
            CurrentSecondaryLocation = e.FullString;
            Parent.DailyEventModel.SecondaryLocationId = e.Id.Value;
        }

        /// <summary>
        /// A non-positive id shows the default text; the primary location also refreshes the
        /// address shown under it.
        /// </summary>
        public void SetLocationById(int locationId, bool isSecondaryLocation = false)
        {
            // For example, an id of 0 or -1 shows the default auto-complete text. A positive id
            // with no cached location gives null text.
            var text = locationId > 0
                ? _locationData.GetLocationCacheById(locationId)?.FullString
                : AutoCompleteObject.Default.AutoCompleteObjectText;

            if (isSecondaryLocation)
            {
                CurrentSecondaryLocation = text;
            }
            else
            {
                CurrentLocation = text;
                // Runs even for a non-positive id, so the address display is reset along with the
                // text.
                SetLocationAddressByLocationId(locationId);
            }
        }

        /// <summary>
        /// The multi-field address is edited on the page; otherwise the location's stored address
        /// is shown as one label.
        /// </summary>
        private void SetLocationAddressByLocationId(int locationId)
        {
            // Both flags are cleared first, so only the branch taken below can show one of them.
            IsMultiFieldLocationVisible = false;
            IsSpecificLocationVisible = false;

            if (Parent.DailyEventModel.IsMultipleFieldAddress)
            {
                // The multi-field editor shows only once a location is chosen; with id 0 neither
                // address view is visible.
                IsMultiFieldLocationVisible = locationId > 0;
                return;
            }

            IsSpecificLocationVisible = true;
            // A non-positive id or a location with no cached address leaves the label empty.
            var address = locationId > 0 ? _locationData.GetLocationAddressCacheById(locationId) : null;
            // Direction and street type ids are turned into text through the loaded lists, and an
            // unmatched id gives null. Null or blank parts are dropped and the rest are joined
            // with single spaces. For example, "12", no direction, "Main" and "St" give "12 Main
            // St".
            Parent.DailyEventModel.LocationAddressModel.FullAddressLabel = address == null ? string.Empty : string.Join(" ", new[]
            {
                address.StreetNumber,
                StreetDirectionList.FirstOrDefault(s => s.AutoCompleteObjectId == address.DirectionId)?.AutoCompleteObjectText,
                address.StreetName,
                StreetTypeList.FirstOrDefault(s => s.AutoCompleteObjectId == address.StreetTypeId)?.AutoCompleteObjectText,
                address.Apartment,
                address.City,
                address.State,
                address.Zip,
                address.Country
            }.Where(x => !string.IsNullOrWhiteSpace(x)));
        }
    }
}
