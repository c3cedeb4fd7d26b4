/*
 * Edits one case report across tabs and keeps it in step with local data and the server. Init
 * takes a report DTO and builds a model through the factory. The model setter also keeps a clone,
 * and HasChanges compares against that clone. Sync writes the model back into a DTO, saves it,
 * updates the pass-down log and then reloads the report by reference id, which rebuilds both the
 * model and the clone. _isInit is true from Init until the end of the first Sync, and while it is
 * true pass-down handling is skipped.
 */
using System.Threading.Tasks;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Pages;
using TalroNor.Mobile.Resources;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.CaseReport;
using Xamarin.Forms;
using System.Linq;
using TalroNor.Mobile.Forms.PageModels.TalroNor;
using System;
using System.Text;
using Microsoft.AppCenter.Analytics;

// ReSharper disable once CheckNamespace
namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Tabbed page model for a case report; the incident type pages reach it through their chain of
    /// previous page models.
    /// </summary>
    public class CaseReportTabbedPageModel : ReportTabbedPageModel, IReportTabbedPageModel
    {
        private readonly ICaseReportData _caseReportData;
        private readonly ICaseReportModelFactory _caseReportModelFactory;
        /// <summary>
        /// Used only after the first sync, to delete the pass-down log entry or mark it read.
        /// </summary>
        private readonly IPassDownLogData _passDownLogData;
        // DTO
        private CaseReport _caseReport;
        // Model
        private CaseReportModel _caseReportModel;
        /// <summary>
        /// Snapshot of the model as last loaded or set; HasChanges and DiscardReportChanges both
        /// work against it.
        /// </summary>
        private CaseReportModel _caseReportModelOriginal;

        /// <summary>
        /// Set in each Init and sent with every save as the time the report was opened.
        /// </summary>
        private DateTime _reportOpenedDate;
        /// <summary>
        /// True from the start of Init until the end of the next Sync, so the save made during Init
        /// is flagged to the data service as the initial one.
        /// </summary>
        private bool _isInit;

        public CaseReportModel CaseReportModel
        {
            get { return _caseReportModel; }
            // Every assignment also resets the snapshot, so a new model counts as unchanged.
            // Assigning null leaves the snapshot null.
            set
            {
                _caseReportModel = value;
                _caseReportModelOriginal = value?.Clone();
                RaisePropertyChanged(nameof(CaseReportModel));
                RaiseReportModelChanged();
            }
        }

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.CaseReportMain;

        public MobileFieldConfig IncidentTypeFieldConfig { get; set; }

        public override IReportModel ReportModel => CaseReportModel;

        protected override string ReportName => "Case Report";
        protected override ZenmerelModuleType ModuleType => ZenmerelModuleType.CaseReport;
        protected override ReportType ReportType => ReportType.CaseReport;
        protected override SubReportType MainSubReportType => SubReportType.CaseReportMainInfo;
        protected override object ReportDto => _caseReport;

        public CaseReportTabbedPageModel(ICaseReportData caseReportData, ISubReportTypeData subReportTypeData,
            ICaseReportModelFactory caseReportModelFactory, IPassDownLogData passDownLogData)
            : base(caseReportData, subReportTypeData)
        {
            _caseReportData = caseReportData;
            _caseReportModelFactory = caseReportModelFactory;
            _passDownLogData = passDownLogData;
        }

        /// <summary>
        /// A null report only records the open time and sets _isInit, so the next Sync still counts
        /// as the initial one.
        /// </summary>
        public async Task Init(CaseReport caseReport)
        {
            _isInit = true;
            Analytics.TrackEvent("Case Report Opened");
            _reportOpenedDate = DateTime.Now;
            if (caseReport == null)
            {
                return;
            }

            // Detaches handlers from the model being replaced before a new one is built.
            CaseReportModel?.ClearEventHandlers();

            _caseReport = caseReport;
            CaseReportModel = _caseReportModelFactory.Create(caseReport);
            // SetIsReadOnly also says whether the user must be warned; the warning waits until the
            // loading overlay is dismissed.
            IsReadOnly = SetIsReadOnly(out var showMessage);
            SetupToolbarItems();
            SetFieldDefAndTabs();
            DisplayLoading(LabelResources.Saving);
            // Initial save without a success toast. _isInit is still true, so the pass-down log is
            // left alone.
            await Sync(false);
            DismissLoading();

            if (showMessage)
            {
                await DisplayAlert(NotificationResources.WarningTitle,
                    NotificationResources.WarningReportStatusDoesNotAllowEditingInMobile, "Ok");
            }
        }

        public void SetFieldDefAndTabs()
        {
            // Cached here because VerifyRequiredFields reads its Name, so this must run before
            // validation.
            IncidentTypeFieldConfig = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("IncidentTypes1", FieldDefPageId, CaseReportModel.GroupId);
            SetFieldDefAndTabs<CaseReportDetailPage, CaseReportDetailPageModel>();
        }

        public override bool HasChanges()
        {
            // Null when no narrative tab exists, in which case only the model comparison and the
            // retry flag count.
            var nPageModel = GetNarrativeDetailPageModel();

            return nPageModel != null
                ? !Equals(_caseReportModel, _caseReportModelOriginal) || nPageModel.HasChanges() || RetrySaveToServer()
                : !Equals(_caseReportModel, _caseReportModelOriginal) || RetrySaveToServer();
        }

        public override async Task Sync(bool displayFeedbackToast = true)
        {
            var nModel = GetNarrativeDetailPageModel();
            // Pending narrative edits are applied first so that the DTO built below contains them.
            if (nModel != null && nModel.HasChanges())
            {
                nModel.ApplyChanges();
            }

            var hasSyncError = false;
            var caseReport = CaseReportModel.ToCaseReportDto(_caseReport);

            try
            {
                // HasChanges() is evaluated here, after the narrative edits have been applied, and
                // its result is passed with the offline flag and the open time.
                await _caseReportData.UpdateInsertCaseReport(caseReport, OfflineManager.IsOfflineMode, _reportOpenedDate, HasChanges(), _isInit);
                await HandlePassDownLogData(caseReport);
            }
            catch (Exception ex)
            {
                hasSyncError = true;
                // A failed save or pass-down update is reported here instead of being thrown. The
                // reload and the reset of _isInit below still run.
                ProcessSyncException(ex);
            }

            if (!hasSyncError && displayFeedbackToast)
            {
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
            }
            // Reloads from the data service even after an error, so any unsaved edits in the model
            // are replaced by the stored copy.
            RefreshChanges();

            _isInit = false;
        }
        private async Task HandlePassDownLogData(CaseReport caseReport)
        {
            if (_isInit)
            {
                return;
            }

            // Reports issued in error lose their pass-down entry whatever their IncludeInPassDown
            // value.
            var isIssueInError = _caseReportData.IsCaseReportIssuedInError(caseReport.ReferenceId);

            // The pass-down entry is keyed by the report id's upper-cased string form.
            var uniqueId = caseReport.ReportId.ToString().ToUpper();

            // Any IncludeInPassDown value other than true deletes the entry.
            if (isIssueInError || caseReport.IncludeInPassDown != true)
            {
                _passDownLogData.DeletePassDownLog(uniqueId);
                return;
            }

            if (caseReport.IncludeInPassDown == true)
            {
                // Records the entry as read by the current user. The null argument and the offline
                // flag are passed straight to the log service.
                await _passDownLogData.MarkAsRead(CurrentUserId, caseReport.ReportId, null,
                    caseReport.ReferenceId, OfflineManager.IsOfflineMode);
            }
        }

        public void RefreshChanges()
        {
            // Looked up by ReferenceId. If nothing is found, the current DTO and model stay in
            // place.
            var latestCaseReport = _caseReportData.GetCaseReportByReferenceId(_caseReport.ReferenceId);
            if (latestCaseReport != null)
            {
                _caseReport = latestCaseReport;
                CaseReportModel = _caseReportModelFactory.Create(_caseReport);
                // After this the model equals its snapshot, so HasChanges is false until the next
                // edit or retry.
                _caseReportModelOriginal = CaseReportModel.Clone();
            }
        }

        private NarrativeDetailPageModel GetNarrativeDetailPageModel()
        {
            // Matches the exact runtime type NarrativeDetailPage, not subclasses. Returns null
            // when there are no tabs, no match, or the binding context is another type.
            return TabPageList?.FirstOrDefault(x => x.GetType().Equals(typeof(NarrativeDetailPage)))?.BindingContext
                as NarrativeDetailPageModel;
        }

        protected override async Task NewReport()
        {
            // The new report keeps the current group, and Init repeats the whole setup, including
            // the initial save.
            var caseReport = _caseReportData.NewCaseReport(CurrentUserId, CaseReportModel.GroupId);
            await Init(caseReport);
        }

        /// <summary>
        /// Returns null when every check passes. Otherwise it returns the heading followed by one
        /// line per failing field.
        /// </summary>
        protected override string VerifyRequiredFields()
        {
            var result = true;
            var sb = new StringBuilder();
            sb.AppendLine("The following are required:");

            // A LocationId of zero or below counts as no location.
            if (CaseReportModel.LocationId <= 0)
            {
                var cfg = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("Location1", FieldDefPageId, CaseReportModel.GroupId, "Location");
                sb.AppendLine(cfg.Name);
                result = false;
            }

            if (CaseReportModel.IncidentTypes.Count < 1)
            {
                sb.AppendLine(IncidentTypeFieldConfig.Name);
                result = false;
            }

            // Validate PassDown Expiration Date
            if (CaseReportModel.IncludeInPassDown)
            {
                // 23:59:59 of today. An expiry at that time or earlier fails, and midnight
                // tomorrow passes.
                var tomorrow = DateTime.Today.AddDays(1).AddSeconds(-1);
                // A null expiry makes this comparison false, so it is not reported here.
                if (CaseReportModel?.PassDownExpireDate <= tomorrow)
                {
                    sb.AppendLine("Expiration date must be greater than today");
                    result = false;
                }
            }

            var fcfg1 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddDisposition", FieldDefPageId, CaseReportModel.GroupId, "Disposition");
            // With &=, result stays false once any check fails, and because & does not
            // short-circuit, every later check still runs and can add its line.
            result &= ValidateAutoCompleteObject(sb, fcfg1, CaseReportModel.Disposition);

            var fcfg2 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbReportSynopsis", FieldDefPageId, CaseReportModel.GroupId, "Report Synopsis");
            result &= ValidateText(sb, fcfg2, CaseReportModel.ReportSynopsis);

            var datesFieldDef = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("dtID", FieldDefPageId, CaseReportModel.GroupId, "Incident Discovered / Called In");
            result &= ValidateDateTime(sb, datesFieldDef, CaseReportModel.DateReported);

            datesFieldDef = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("dtIOB", FieldDefPageId, CaseReportModel.GroupId, "Incident Occurred Date");
            result &= ValidateDateTime(sb, datesFieldDef, CaseReportModel.OccurredDate);

            datesFieldDef = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("dtIOE", FieldDefPageId, CaseReportModel.GroupId, "Incident Occurred End Date");
            result &= ValidateDateTime(sb, datesFieldDef, CaseReportModel.OccurredEndDate);

            var fcfgLocId = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("Location1Secondary", FieldDefPageId, CaseReportModel.GroupId, "Secondary Location");
            result &= ValidateId(sb, fcfgLocId, CaseReportModel.SecondaryLocationId);

            // Address parts are checked only when the address is held as separate fields.
            if (CaseReportModel.IsMultipleFieldAddress)
            {
                // Valiate Address
                var fcfg5 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbStreetName", FieldDefPageId, CaseReportModel.GroupId, "Street Name");
                result &= ValidateText(sb, fcfg5, CaseReportModel.LocationAddressModel.StreetName);

                var fcfg6 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbStreetNumber", FieldDefPageId, CaseReportModel.GroupId, "Street Number");
                result &= ValidateText(sb, fcfg6, CaseReportModel.LocationAddressModel.StreetNumber);

                var fcfg7 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddStreetDirection", FieldDefPageId, CaseReportModel.GroupId, "Direction");
                result &= ValidateAutoCompleteObject(sb, fcfg7, CaseReportModel.LocationAddressModel.StreetDirection);

                var fcfg8 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddStreetType", FieldDefPageId, CaseReportModel.GroupId, "Street Type");
                result &= ValidateAutoCompleteObject(sb, fcfg8, CaseReportModel.LocationAddressModel.StreetType);

                var fcfg9 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbAptSuite", FieldDefPageId, CaseReportModel.GroupId, "Apt Number");
                result &= ValidateText(sb, fcfg9, CaseReportModel.LocationAddressModel.Apartment);

                var fcfg10 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCity", FieldDefPageId, CaseReportModel.GroupId, "City");
                result &= ValidateText(sb, fcfg10, CaseReportModel.LocationAddressModel.City);

                var fcfg11 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbState", FieldDefPageId, CaseReportModel.GroupId, "State");
                result &= ValidateText(sb, fcfg11, CaseReportModel.LocationAddressModel.State);

                var fcfg12 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbZip", FieldDefPageId, CaseReportModel.GroupId, "Zip");
                result &= ValidateText(sb, fcfg12, CaseReportModel.LocationAddressModel.Zip);

                var fcfg13 = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCountry", FieldDefPageId, CaseReportModel.GroupId, "Country");
                result &= ValidateText(sb, fcfg13, CaseReportModel.LocationAddressModel.Country);
            }

            return !result ? sb.ToString() : null;
        }

        protected override bool HasSaveAndAddNewSupport()
        {
            // True only for reports linked to a guard tour schedule id above zero. A null Report
            // gives null, which compares as false.
            return _caseReport.Report?.GuardTourScheduleId > 0;
        }

        protected override Task DiscardReportChanges()
        {
            // Goes through the setter, so the restored model gets a fresh snapshot clone before
            // the page is popped.
            CaseReportModel = _caseReportModelOriginal;
            PopPageModel(_caseReportModelOriginal);
            return Task.CompletedTask;
        }

        public override bool CanSubmit()
        {
            // Submission is allowed when the group is reviewed or when web validation is bypassed
            // for mobile in that group.
            return _caseReportData.IsReviewed(CaseReportModel.GroupId) || _caseReportData.BypassWebValidationInMobile(CaseReportModel.GroupId);
        }
    }
}
