/*
 * Drives the detail tab of a guard tour and its single case report button, which either adds or
 * views the report linked to the tour. Init copies the tour from the parent tabbed page model and
 * subscribes to offline mode changes. When online, it pulls the first linked report and sets the
 * button text. Tapping the button either opens that report after permission and confidentiality
 * checks, or asks for confirmation and then creates one. Creating a report also logs a patrol
 * activity, syncs through the parent, saves the link and refreshes. The button's visibility is
 * raised again whenever the tour or offline state changes.
 */
using Common.Mobile.Core.Utilities;
using Microsoft.AppCenter.Analytics;
using Plugin.Geolocator.Abstractions;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Reads tour, group and patrol state from the parent page model, so PreviousPageModel must be
    /// set before Init runs.
    /// </summary>
    public class GuardTourDetailPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Wrapped in Lazy so the factory is only invoked on first use, which is the first online
        /// report lookup or a button tap.
        /// </summary>
        private readonly Lazy<ICaseReportData> _caseReportData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly IUserData _userData;
        private readonly IGuardTourData _guardTourData;

        private bool _isOffline;
        private string _caseReportButtonText;
        private GuardTourModel _guardTour;

        public GuardTourModel GuardTour
        {
            get => _guardTour;
            set
            {
                _guardTour = value;
                RaisePropertyChanged(nameof(GuardTour));
                RaisePropertyChanged(nameof(IsVisibleCaseReportButton));
            }
        }

        /// <summary>
        /// The cast throws if the previous page model is some other type; a null previous page
        /// model gives a null Parent.
        /// </summary>
        public GuardTourTabbedPageModel Parent => (GuardTourTabbedPageModel) PreviousPageModel;

        /// <summary>
        /// This is false when GuardTourScheduleReports is null, empty, or holds only empty report ids.
        /// </summary>
        public bool HasCaseReport => GuardTour.GuardTourScheduleReports?.Any(x => x.ReportId != Guid.Empty) == true;
        public string CaseReportModuleName { get; set; }
        /// <summary>
        /// Filled by UpdateCaseReportInfo or by report creation; CreateOrViewCaseReport uses
        /// whether it is empty to choose between opening and creating.
        /// </summary>
        public string AssociatedCaseReportId { get; set; }
        public string AssociatedCaseReportRefNumber { get; set; }

        public bool IsVisibleCaseReportButton
        {
            get
            {
                // Group 0 is used for the permission lookup when there is no parent.
                var groupId = Parent?.GuardTourGroupId ?? 0;
                // Visibility requires create permission even though the same button also views
                // reports. A patrol that is in progress or paused hides the button. For example, a
                // creator whose patrol status is Pause sees no button.
                return !AuthenticationManager.IsiTrak && !IsOffline && HasCaseReportCreatePermission(groupId) &&
                       !(Parent?.GuardTourPatrol?.GuardPatrolStatusId == (int)GuardTourPatrolStatus.InProgress ||
                         Parent?.GuardTourPatrol?.GuardPatrolStatusId == (int)GuardTourPatrolStatus.Pause);
            }
        }

        public bool IsOffline
        {
            get => _isOffline;
            set
            {
                _isOffline = value;
                RaisePropertyChanged(nameof(IsVisibleCaseReportButton));
            }
        }

        public string CaseReportButtonText
        {
            get => _caseReportButtonText;
            set
            {
                // Skips the change notification when the text is unchanged.
                if (!Equals(_caseReportButtonText, value))
                {
                    _caseReportButtonText = value;
                    RaisePropertyChanged(nameof(CaseReportButtonText));
                }
            }
        }

        public ICommand CaseReportCommand { get; private set; }

        public GuardTourDetailPageModel(Func<ICaseReportData> caseReportData, IUserPermissionData userPermissionData, IUserData userData, IGuardTourData guardTourData)
        {
            _caseReportData = new Lazy<ICaseReportData>(() => caseReportData());
            _userPermissionData = userPermissionData;
            _userData = userData;
            _guardTourData = guardTourData;

            CaseReportCommand = GetTapCommand(async () => await CreateOrViewCaseReport());

        }

        public async Task Init()
        {
            // Runs first because HasCaseReport and UpdateCaseReportInfo read GuardTour.
            UpdateGuardTourModel();

            OfflineManager.OfflineModeChanged += HandleOfflineModeChanged;

            // Needed before SetCaseReportButtonText builds the "Add" text.
            CaseReportModuleName = _userData.GetModuleName(ReportType.CaseReport);
            IsOffline = OfflineManager.IsOfflineMode;

            // In offline mode the button text stays unset until HandleOfflineModeChanged sees the
            // app come online.
            if (!IsOffline) // online mode
                await UpdateCaseReportInfo();
        }

        public void SetCaseReportButtonText()
        {
            // With no linked report, the text is "Add " plus the module name. With reference
            // "CR-12" it becomes "View CR-12". If no reference was resolved, it is just "View ".
            if (!HasCaseReport)
                CaseReportButtonText = "Add " + CaseReportModuleName;
            else
                CaseReportButtonText = "View " + (AssociatedCaseReportRefNumber ?? string.Empty);
        }

        public void UpdateGuardTourModel()
        {
            // A null tour on the parent leaves the current GuardTour in place rather than clearing
            // it.
            if (Parent.GuardTour != null)
                GuardTour = Parent.GuardTour;
        }

        private async Task ExecuteSyncCommand()
        {
            // The parent's Sync is run through ExecuteIfNotBusy.
            await ExecuteIfNotBusy(async () => await Parent.Sync());
        }

        /// <summary>
        /// Because this is an async void handler, nothing else would observe exceptions from the
        /// report lookup, so they are caught and logged here.
        /// </summary>
        private async void HandleOfflineModeChanged(object sender, EventArgs e)
        {
            IsOffline = OfflineManager.IsOfflineMode;
            try
            {
                if(IsOffline == false) await UpdateCaseReportInfo();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            RaisePropertyChanged(nameof(IsVisibleCaseReportButton));
        }

        private async Task<TELRETIA.Portable.DTO.CaseReport.CaseReport> UpdateCaseReportInfo()
        {
            // Takes the first non-empty report id. The cast to Guid? makes FirstOrDefault yield
            // null rather than Guid.Empty when the list is null or has no such id.
            Guid? caseReportId =
                GuardTour.GuardTourScheduleReports?.Where(x => x.ReportId != Guid.Empty).Select(x => (Guid?)x.ReportId).FirstOrDefault();

            TELRETIA.Portable.DTO.CaseReport.CaseReport caseReport = null;
            if (caseReportId != null && caseReportId != Guid.Empty)
            {
                AssociatedCaseReportId = caseReportId.ToString();
                // The report is pulled first and then read back with
                // RetrieveCaseReportDetailsFromSyncTables.
                await _caseReportData.Value.PullSingleCaseReportAndData(caseReportId.Value, false);

                caseReport = _caseReportData.Value.RetrieveCaseReportDetailsFromSyncTables(caseReportId.Value);
                if (caseReport != null)
                {
                    // A blank reference number falls back to the tracking number. For example,
                    // ReferenceNumber " " with TrackingNumber 1042 gives "1042".
                    AssociatedCaseReportRefNumber = string.IsNullOrWhiteSpace(caseReport.Report?.ReferenceNumber) ? 
                        caseReport.Report?.TrackingNumber.ToString() : caseReport.Report?.ReferenceNumber;
                }
            }
            
            // Called even when no report was found, so the button then shows the "Add" text.
            SetCaseReportButtonText();
            // Returns null when the tour has no report id or the report could not be retrieved.
            return caseReport;
        }

        public async Task CreateOrViewCaseReport()
        {
            if (!string.IsNullOrEmpty(AssociatedCaseReportId))
                await OpenExistingCaseReport();
            else
                await CreateAndOpenNewCaseReport();
        }

        private async Task OpenExistingCaseReport()
        {
            Analytics.TrackEvent("View Guard Tour Case Report Tapped");

            try
            {
                DisplayLoading("Loading...");
                // A value that is not a GUID throws here, and the catch below reports it as an
                // error toast.
                var reportId = Guid.Parse(AssociatedCaseReportId);
                await _caseReportData.Value.PullSingleCaseReportAndData(reportId, false);
                var caseReport = _caseReportData.Value.RetrieveCaseReportDetailsFromSyncTables(reportId);
                var isRecorder = caseReport.Recorder == CurrentUserId;

                // Viewing needs reader permission in the tour's group or being the report's
                // recorder. Confidential reports also need the user to be the recorder or to have
                // confidential access. For example, a reader who is not the recorder and lacks
                // that access is refused a confidential report.
                if (UserCanViewOtherOfficers(Parent.GuardTourGroupId) || isRecorder)
                {
                    bool isConfidential = caseReport.IsConfidential.GetValueOrDefault();
                    if (!isConfidential || isRecorder || CurrentUser.HasConfidentialAccess)
                    {
                        PushPageModel<CaseReportTabbedPageModel>(caseReport);
                    }
                    else
                    {
                        ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                    }
                }
                else
                {
                    ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                }

                DismissLoading();
            }
            catch (Exception e)
            {
                Logger.Log(e);
                DismissLoading();
                ErrorToastNotification("Error syncing data: " + e.Message, 5);
            }
        }

        private async Task CreateAndOpenNewCaseReport()
        {
            Analytics.TrackEvent("Create Guard Tour Case Report Tapped");

            var response = await DisplayConfirmation("Caution:", "Are you sure you want to create a Case Report?",
                "Yes",
                "No");

            // Declining returns before any loading indicator is shown.
            if (!response) return;

            DisplayLoading("Loading...");

            var response2 = await _caseReportData.Value.NewCaseReportFromGuardTour(CurrentUserId, Parent.GuardTourGroupId, Parent.GuardTourPatrol.GuardTourScheduleId);
            AssociatedCaseReportId = response2?.ReportId.ToString();

            // The activity is logged only when creation produced an id and the tour, as last
            // copied from the parent, had no linked report yet.
            if (!string.IsNullOrEmpty(AssociatedCaseReportId) && !HasCaseReport)
            {
                var reportId = Guid.Parse(AssociatedCaseReportId);
                var activityTable = _guardTourData.GetSyncTable<GuardTourPatrolActivity>();
                var guardTourPatrolActivity = new GuardTourPatrolActivity
                {
                    ActivityType = GuardTourPatrolActivityType.AddedCaseReport,
                    GuardTourPatrolId = Parent.GuardTourPatrol.GuardTourPatrolId,
                    ReportId = reportId,
                    RecordDate = DateTime.UtcNow,
                    Recorder = _userData.GetUser().Id.Value,
                    IsInactive = false,
                    Detail = "CASE REPORT ADDED"
                };

                // Inserted into the sync table before the sync so the sync can carry it.
                await activityTable.InsertAsync(guardTourPatrolActivity);

                await ExecuteSyncCommand();
                DisplayLoading("Loading...");
                // Recopies the tour from the parent after the sync so GuardTour reflects the
                // synced data.
                UpdateGuardTourModel();
                RaisePropertyChanged("HasCaseReport");
                await _guardTourData.SaveGuardTourDataToReport(GuardTour.GuardTourId, AssociatedCaseReportId);
                // Replaces the creation response with the report read back, which also sets the
                // reference number and switches the button to "View" text.
                response2 = await UpdateCaseReportInfo();
            }
            
            DismissLoading();
            // Opens the report for both a fresh creation and one that skipped the activity branch.
            PushPageModel<CaseReportTabbedPageModel>(response2);
        }

        public bool UserCanViewOtherOfficers(int groupId)
        {
            // A missing permission record counts as no reader access.
            var permission = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.CaseReport, groupId);
            return permission != null && permission.IsReader;
        }

        private bool HasCaseReportCreatePermission(int groupId)
        {
            // A missing permission record counts as no create access.
            var permission = _userPermissionData.GetUserRolePermission(ZenmerelModuleType.CaseReport, groupId);
            return permission != null && permission.IsCreator;
        }
    }
}
