/*
 * Lets the user attach a case report to the daily event owned by the grandparent page model,
 * either by creating a new report or by searching for an existing one, and also lets the user
 * open, unlink or save that link. Init or ReverseInit passes a CaseReport to InitWithCaseReport,
 * which wraps it through the factory into CurrentCaseReport and sets whether the add/search
 * controls are shown. Save, delete and create then write a ReportId into
 * Parent.Parent.DailyEventModel and call that model's ExecuteSaveCommand. HasChanges decides
 * whether saving or the close prompt is needed. Init should run before a report is created,
 * because it stamps the opened date that creation passes on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.CaseReport;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using ReportAddress = TELRETIA.Portable.DTO.Report.ReportAddress;
using ReportIncident = TELRETIA.Portable.DTO.Report.ReportIncident;
using TELRETIA.Portable.DTO.Report;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    public class CaseReportAddPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Creates, stores and reads case reports, and supplies the module name used in the button
        /// texts.
        /// </summary>
        private readonly ICaseReportData _caseReportData;
        private readonly ICaseReportModelFactory _caseReportModelFactory;
        /// <summary>
        /// Used only to look up the PassDownLog permission for the daily event's group.
        /// </summary>
        private readonly IUserPermissionData _userPermissionData;
        private CaseReportModel _currentCaseReport;
        private bool _isNewCaseReportVisible;
        /// <summary>
        /// Snapshot written by the CurrentCaseReport setter and compared against the current value
        /// in HasChanges.
        /// </summary>
        private CaseReportModel _currentCaseReportOriginal;
        /// <summary>
        /// Set only in Init, not in ReverseInit, and passed to UpdateInsertCaseReport when a new
        /// report is created.
        /// </summary>
        private DateTime _reportOpenedDate;
        private string _addNewCaseReportButtonText;
        private string _searchCaseReportButtonText;

        public ICommand SaveCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand CaseReportAddCommand { get; private set; }
        public ICommand CaseReportOpenCommand { get; private set; }
        public ICommand SearchCaseReportCommand { get; private set; }

        public string AddNewCaseReportButtonText
        {
            get => _addNewCaseReportButtonText;
            set
            {
                if (_addNewCaseReportButtonText != value)
                {
                    _addNewCaseReportButtonText = value;
                    RaisePropertyChanged(nameof(AddNewCaseReportButtonText));
                }
            }
        }
        public string SearchCaseReportButtonText
        {
            get => _searchCaseReportButtonText;
            set
            {
                if (_searchCaseReportButtonText != value)
                {
                    _searchCaseReportButtonText = value;
                    RaisePropertyChanged(nameof(SearchCaseReportButtonText));
                }
            }
        }
        /// <summary>
        /// Casts PreviousPageModel, so this throws InvalidCastException if the page was pushed from
        /// any other page model type. Parent.Parent is the model that owns DailyEventModel and its
        /// save logic.
        /// </summary>
        public DailyEventDetailPageModel Parent => (DailyEventDetailPageModel)PreviousPageModel;

        public CaseReportModel CurrentCaseReport
        {
            get => _currentCaseReport;
            set
            {
                if (_currentCaseReport != value)
                {
                    _currentCaseReport = value;
                    // The setter replaces the snapshot with the same reference, so assigning null
                    // here, as delete does, clears both.
                    _currentCaseReportOriginal = value;
                    RaisePropertyChanged(nameof(CurrentCaseReport));
                }
            }
        }

        public bool IsNewCaseReportVisible
        {
            get => _isNewCaseReportVisible;
            set
            {
                if (_isNewCaseReportVisible != value)
                {
                    _isNewCaseReportVisible = value;
                    RaisePropertyChanged(nameof(IsNewCaseReportVisible));
                }
            }
        }

        public CaseReportAddPageModel(ICaseReportData caseReportData, ICaseReportModelFactory caseReportModelFactory, IUserPermissionData userPermissionData)
        {
            _caseReportData = caseReportData;
            _caseReportModelFactory = caseReportModelFactory;
            _userPermissionData = userPermissionData;

            // CloseCommand is inherited rather than declared in this class. All commands are
            // wrapped through GetTapCommand and await their handlers.
            SaveCommand = GetTapCommand(async () => { await ExecuteSaveCommand(); }); 
            DeleteCommand = GetTapCommand(async () => { await ExecuteDeleteCommand(); }); 
            CloseCommand = GetTapCommand(async () => { await ExecuteCloseCommand(); });
            CaseReportAddCommand = GetTapCommand(async () => { await ExecuteCaseReportAddCommand(); });
            CaseReportOpenCommand = GetTapCommand(async () => { await ExecuteCaseReportOpenCommand(); });
            SearchCaseReportCommand = GetTapCommand(async () => { await ExecuteSearchCaseReportCommand(); });
            // The button texts are read once, at construction, from the case report data service.
            SetButtonTexts();
        }

        public void Init(CaseReport model)
        {
            _reportOpenedDate = DateTime.Now;
            InitWithCaseReport(model);
        }

        /// <summary>
        /// A value that is not a CaseReport becomes null through the as cast, and the current
        /// report is then kept unchanged.
        /// </summary>
        public override void ReverseInit(object value)
        {
            CaseReport caseReport = value as CaseReport;
            InitWithCaseReport(caseReport);
        }

        #region Init
        private void InitWithCaseReport(CaseReport model)
        {
            // A null model leaves CurrentCaseReport as it was, so only the visibility flag is
            // recomputed.
            if (model != null)
            {
                CurrentCaseReport = _caseReportModelFactory.Create(model);
            }

            // The add/search controls show when there is no report, or when the report's Id is
            // blank, for example an Id of "   ".
            IsNewCaseReportVisible = CurrentCaseReport == null || string.IsNullOrWhiteSpace(CurrentCaseReport.Id);
        }
        #endregion

        #region Save/Load/Cancel
        public async Task<bool> ExecuteSaveCommand()
        {
            Analytics.TrackEvent("Daily Event Save Case Report Related");
            try
            {
                // Without a selected report there is nothing to link, so the method warns the user
                // and reports failure to the close flow.
                if (CurrentCaseReport == null)
                {
                    WarningToastNotification("Add New or Search for existing Case Report");
                    return false;
                }

                if (HasChanges())
                {
                    // Guid.Parse throws on a malformed ReportId. The catch below then logs the
                    // error, alerts the user and returns false, so Save & Close keeps the page
                    // open.
                    Parent.Parent.DailyEventModel.ReportId = Guid.Parse(CurrentCaseReport.ReportId);
                    await Parent.Parent.ExecuteSaveCommand(true);
                    return true;
                }
                else
                {
                    // With nothing changed, control falls through to the final return false.
                    InfoToastNotification((NotificationResources.InfoNoChangesWereMade), 3);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error Save data: ", ex));
                await AlertNotificationAsync(NotificationResources.ErrorTitle, ("Error saving data: " + ex.Message));
                return false;
            }

            return false;
        }

        public async Task ExecuteDeleteCommand()
        {
            Analytics.TrackEvent("Daily Event Delete Case Report");
            if (await ConfirmDelete())
            {
                // Unlinking first clears the daily event's ReportId and saves it, and only then
                // clears the local report and shows the add/search controls again.
                Parent.Parent.DailyEventModel.ReportId = null;
                await Parent.Parent.ExecuteSaveCommand(true);
                CurrentCaseReport = null;
                IsNewCaseReportVisible = true;
            }
        }

        public async Task ExecuteCloseCommand()
        {
            // This default applies when the event is read-only or nothing changed, so in those
            // cases the page pops immediately without a prompt.
            string option = "Close Without Saving";
            if (!Parent.Parent.IsReadOnly)
            {
                if (HasChanges())
                {
                    // Any other result, such as the Cancel choice, matches no case in the switch
                    // below and leaves the page open.
                    option = await DisplayActionSheet("Close", "Cancel", null, new string[] { "Save & Close", "Close Without Saving" });
                }
                else
                {
                    InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);
                }
            }
            else
            {
                Analytics.TrackEvent("Daily Event in Read Only Mode");
            }

            switch (option)
            {
                case "Save & Close":
                    Analytics.TrackEvent("Daily Event Case Report Related Save & Close Tapped");
                    // The page pops only when the save succeeded. A failed save keeps the page
                    // open so the user's choice is not lost.
                    if (await ExecuteSaveCommand())
                    {

                        // The current report, which may be null, is handed back to the previous
                        // page model on pop.
                        PopPageModel(_currentCaseReport);
                    }
                    break;
                case "Close Without Saving":
                    Analytics.TrackEvent("Daily Event Opened");
                    PopPageModel(_currentCaseReport);
                    break;
            }
        }
        #endregion

        #region Case Report Related Commands
        public async Task ExecuteCaseReportAddCommand()
        {
            await CreateAndOpenNewCaseReport();
        }

        public async Task ExecuteCaseReportOpenCommand()
        {
            // Nothing happens unless there is a report with a non-blank ReportId to look up.
            if (!string.IsNullOrWhiteSpace(CurrentCaseReport?.ReportId)) 
            {
                await OpenExistingCaseReport();
            }
        }

        private async Task ExecuteSearchCaseReportCommand()
        {
            await PushPageModelAsync<CaseReportFilterListPageModel>();
        }

        internal async Task CreateAndOpenNewCaseReport()
        {
            Analytics.TrackEvent("Create Daily Event Case Report Tapped");
            try
            {
                if (Parent.Parent.UserCanSave())
                {
                    // A daily event with Id <= 0 has not been stored yet, so it is saved first so
                    // that the new report can be tied to it.
                    if (Parent.Parent.DailyEventModel.Id <= 0)
                    {
                        await Parent.Parent.ExecuteSaveCommand(false);
                    }

                    // If the event still has no Id after saving, the condition short-circuits and
                    // creation goes ahead without asking. Otherwise the user must confirm with
                    // Yes.
                    if (Parent.Parent.DailyEventModel.Id <= 0 || (await DisplayConfirmation("Caution:", "Are you sure you want to create a Case Report?", "Yes", "No")))
                    {
                        DisplayLoading("Loading...");

                        // The report is seeded with the current user and the daily event's group
                        // id.
                        CaseReport newReportModel = _caseReportData.NewCaseReport(CurrentUserId, Parent.Parent.DailyEventGroupId);
                        // The address is copied from the daily event's location. The
                        // null-conditional chain yields null fields when the event has no address
                        // model, but LocationId is always copied.
                        newReportModel.Report.ReportAddress = new ReportAddress
                        {
                            LocationId = Parent.Parent.DailyEventModel.LocationId,
                            Apartment = Parent.Parent.DailyEventModel.LocationAddressModel?.Apartment,
                            City = Parent.Parent.DailyEventModel.LocationAddressModel?.City,
                            Country = Parent.Parent.DailyEventModel.LocationAddressModel?.Country,
                            DirectionId = Parent.Parent.DailyEventModel.LocationAddressModel?.StreetDirection?.AutoCompleteObjectId,
                            State = Parent.Parent.DailyEventModel.LocationAddressModel?.State,
                            Street = Parent.Parent.DailyEventModel.LocationAddressModel?.StreetName,
                            StreetNumber = Parent.Parent.DailyEventModel.LocationAddressModel?.StreetNumber,
                            StreetTypeId = Parent.Parent.DailyEventModel.LocationAddressModel?.StreetType?.AutoCompleteObjectId,
                            Zip = Parent.Parent.DailyEventModel.LocationAddressModel?.Zip
                        };

                        // A value of -1 coming from the autocomplete objects is stored as null
                        // instead.
                        if (newReportModel.Report.ReportAddress.DirectionId == -1)
                            newReportModel.Report.ReportAddress.DirectionId = null;
                        if (newReportModel.Report.ReportAddress.StreetTypeId == -1)
                            newReportModel.Report.ReportAddress.StreetTypeId = null;

                        newReportModel.ReportIncidents = new List<ReportIncident>();
                        // For a type text "Patrol" and a note "Gate open", this builds "Activity
                        // Type: Patrol\r\nEvent Note: Gate open\r\n". A null DailyEventType throws
                        // here and ends up in the catch.
                        newReportModel.Synopsis = $"Activity Type: {Parent.Parent.DailyEventModel.DailyEventType.AutoCompleteObjectText}" +
                                                  $"\r\nEvent Note: {Parent.Parent.DailyEventModel.Note}\r\n"; 

                        // HasChanges is evaluated before the daily event's ReportId is updated
                        // below.
                        await _caseReportData.UpdateInsertCaseReport(newReportModel, OfflineManager.IsOfflineMode, _reportOpenedDate, HasChanges(), false);
                        // The report is read back by ReferenceId to get the stored version with
                        // its ReportId.
                        CaseReport result = _caseReportData.GetCaseReportByReferenceId(newReportModel.ReferenceId);

                        Parent.Parent.DailyEventModel.ReportId = result.Report.ReportId;
                        CurrentCaseReport = _caseReportModelFactory.Create(result);

                        IsNewCaseReportVisible = false;
                        // The daily event is saved again so that the new link is persisted before
                        // the report page opens.
                        await Parent.Parent.ExecuteSaveCommand(false);
                        DismissLoading();
                        PushPageModel<CaseReportTabbedPageModel>(result);
                    }
                }
                else
                {
                    ErrorToastNotification(NotificationResources.ErrorNoPermissionsToSave, 3);
                    return;
                }

            }
            catch (Exception ex)
            {
                // Failures during creation are logged, the loading indicator is dismissed and an
                // alert is shown to the user.
                Logger.Log(ex);
                DismissLoading();
                await AlertNotificationAsync(NotificationResources.ErrorTitle, ("Error creating case report: " + ex.Message));
            }
        }

        internal async Task OpenExistingCaseReport()
        {
            Analytics.TrackEvent("View Daily Event Case Report Tapped");
            try
            {
                DisplayLoading("Loading...");
                // The lookup and permission checks run inside Task.Run. Awaiting it lets any
                // exception, such as a Guid.Parse failure, reach the catch below.
                await Task.Run(async () =>
                {
                    CaseReport caseReport = await Parent.GetCaseReportAsync(Guid.Parse(CurrentCaseReport.ReportId));

                    // A null result is reported as unavailable offline.
                    if (caseReport == null)
                    {
                        ErrorToastNotification("The requested Report is not available offline");
                        DismissLoading();
                    }
                    else
                    {
                        // Access needs two checks: the user must be able to view other officers in
                        // the group or be the recorder, and a confidential report further needs
                        // the user to be its recorder or to hold confidential access.
                        bool caseReportCreatedByCurrentUser = caseReport.Recorder == CurrentUserId;
                        if (Parent.UserCanViewOtherOfficers(Parent.Parent.DailyEventGroupId) || caseReportCreatedByCurrentUser)
                        {
                            // An unset IsConfidential counts as not confidential.
                            bool isConfidential = caseReport.IsConfidential ?? false;
                            if (!isConfidential || caseReportCreatedByCurrentUser || CurrentUser.HasConfidentialAccess)
                            {
                                DismissLoading();
                                PushPageModel<CaseReportTabbedPageModel>(caseReport);
                            }
                            else
                            {
                                ErrorToastNotification((NotificationResources.ErrorNoPermissionToView));
                                DismissLoading();
                            }
                        }
                        else
                        {
                            ErrorToastNotification((NotificationResources.ErrorNoPermissionToView));
                            DismissLoading();
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                DismissLoading();
                await AlertNotificationAsync(NotificationResources.ErrorTitle, ("Error opening case report: " + ex.Message));
            }
        }
        private bool HasChanges()
        {
            // A missing daily event ReportId becomes "", so the comparison below works on strings.
            // For example, an unlinked event ("") with a current report whose ReportId is
            // non-empty counts as changed.
            string originalReportId = Parent.Parent.DailyEventModel.ReportId.HasValue? Parent.Parent.DailyEventModel.ReportId.ToString() : string.Empty;
            string reportId = CurrentCaseReport != null ? CurrentCaseReport.ReportId : string.Empty;

            // The string comparison is ordinal and case-sensitive, and a null CurrentCaseReport is
            // compared as "".
            return !Equals(CurrentCaseReport, _currentCaseReportOriginal) || !originalReportId.Equals(reportId);
        }

        #endregion
        private bool HasPassDownLogCreatePermission()
        {
            int groupId= Parent.Parent.DailyEventModel.GroupId;
            Permission userPassDownLogPermission = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.PassDownLog, groupId);

            // The result is true only when a permission exists and IsCreator is true. A missing
            // permission gives false.
            if (userPassDownLogPermission != null && userPassDownLogPermission.IsCreator == false)
            {
                return false;
            }
            else if(userPassDownLogPermission != null && userPassDownLogPermission.IsCreator)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Recomputed on every read, with no change notification raised when the permission
        /// changes.
        /// </summary>
        public bool IsVisiblePassDownLogUIControls => HasPassDownLogCreatePermission();
        /// <summary>
        /// Get Module Name to set dynamic texts for buttons
        /// </summary>
        private void SetButtonTexts()
        {
            // For a module name "Case Report", the buttons read "Add New Case Report" and "Search
            // Case Report".
            var moduleName = _caseReportData.GetCaseReportModuleName();
            AddNewCaseReportButtonText = "Add New " + moduleName;
            SearchCaseReportButtonText = "Search " + moduleName;
        }
    }
}
