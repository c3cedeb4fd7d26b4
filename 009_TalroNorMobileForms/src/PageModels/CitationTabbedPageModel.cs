/*
 * Drives the tabbed citation editor. Init builds a CitationModel from a Citation DTO, decides
 * whether it is read-only, builds the tabs and runs a silent Sync. Sync pushes pending narrative
 * edits into the model and writes the report, citation, violations, address, narrative and dates
 * to offline sync tables. When not offline it also reloads citation data, then may record a daily
 * event, and finally reloads the model from the stored citation. Change detection compares the
 * live model with a clone taken on every CitationModel assignment, so each reload resets that
 * baseline. VerifyRequiredFields builds its warning from names held in the cached field
 * definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Forms.Base;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.Report;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.PageModels.TalroNor;
using TalroNor.Mobile.Forms.Pages;
using Xamarin.Forms;
using TalroNor.Mobile.Resources;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class CitationTabbedPageModel : ReportTabbedPageModel, IReportTabbedPageModel
    {
        private readonly ICacheManager _cacheManager;
        private readonly ICitationModelFactory _citationModelFactory;
        private readonly ICitationData _citationData;

        private Citation _citation;

        private CitationModel _citationModel;
        /// <summary>
        /// Snapshot taken by the CitationModel setter; HasChanges compares against it and
        /// DiscardReportChanges restores it.
        /// </summary>
        private CitationModel _citationModelOriginal;
        /// <summary>
        /// Set on every Init call, even for a null citation, and used as the daily event's
        /// EventStart.
        /// </summary>
        private DateTime _openedReportDate;
        public CitationModel CitationModel
        {
            get { return _citationModel; }
            set
            {
                _citationModel = value;
                // Cloning on every assignment resets the baseline, including the reassignment in
                // RefreshChanges after a sync, so HasChanges turns false until the next edit;
                // assigning null clears the baseline as well.
                _citationModelOriginal = value?.Clone();
                RaisePropertyChanged(nameof(CitationModel));
                RaiseReportModelChanged();
            }
        }

        /// <summary>
        /// Page id used for every field definition lookup here; ViolationListPageModel reads it
        /// through the page chain.
        /// </summary>
        public int FieldDefPageId => (int)FieldDefPageEnum.Page.CitationReportMain;
        public override IReportModel ReportModel => CitationModel;
        public MobileFieldConfig ViolationFieldConfig { get; set; }
        protected override string ReportName => "Citation";
        protected override ZenmerelModuleType ModuleType => ZenmerelModuleType.Citation;
        protected override SubReportType MainSubReportType => SubReportType.CitationMain;
        protected override ReportType ReportType => ReportType.CitationReport;
        /// <summary>
        /// Returns the DTO last loaded or stored, not one built from unsaved edits.
        /// </summary>
        protected override object ReportDto => _citation;

        public CitationTabbedPageModel(
            ISubReportTypeData subReportTypeData,
            ICitationData citationData,
            ICitationModelFactory citationModelFactory,
            ICacheManager cacheManager) : base(citationData, subReportTypeData)
        {
            _citationModelFactory = citationModelFactory;
            _citationData = citationData;
            _cacheManager = cacheManager;
        }

        public async Task Init(Citation citation)
        {
            // Both events are tracked before the null check, so they fire even when no citation is
            // given.
            Analytics.TrackEvent("New Offline Sync Citation", null);
            Analytics.TrackEvent("Citation Opened", null);

            _openedReportDate = DateTime.Now;
            // A null citation only updates _openedReportDate; the previous model, tabs and toolbar
            // stay as they were.
            if (citation == null)
            {
                return;
            }

            // The previous model's handlers are cleared before it is replaced, which matters when
            // NewReport reuses this page model.
            CitationModel?.ClearEventHandlers();
            _citation = citation;
            CitationModel = _citationModelFactory.Create(citation);
            // The warning flagged here is shown only after the initial sync has finished.
            IsReadOnly = SetIsReadOnly(out var showMessage);
            SetupToolbarItems();

            // Must follow the model assignment, because the field definition lookups read
            // CitationModel.GroupId.
            SetFieldDefAndTabs();

            DisplayLoading(LabelResources.Saving);
            // Sync(false) stores the citation at once without a success toast, so a citation
            // created by NewReport is written to the offline tables straight away.
            await Sync(false);
            DismissLoading();

            if (showMessage) await DisplayAlert(NotificationResources.WarningTitle, NotificationResources.WarningReportStatusDoesNotAllowEditingInMobile, "Ok");
        }

        public void GoToDetailTab()
        {
            SelectedTab = TabPageList.First();
        }

        /// <summary>
        /// Reports changes when the model differs from its snapshot, when the narrative tab (if
        /// present) has its own unapplied edits, or when the base class's RetrySaveToServer is
        /// true.
        /// </summary>
        public override bool HasChanges()
        {
            var narrativeDetailPageModel = GetNarrativeDetailPageModel();
            if (narrativeDetailPageModel != null)
            {
                return Equals(_citationModel, _citationModelOriginal) == false
                       || narrativeDetailPageModel.HasChanges()
                       || RetrySaveToServer();
            }

            return Equals(_citationModel, _citationModelOriginal) == false || RetrySaveToServer();
        }

        public override async Task Sync(bool displayFeedbackToast = true)
        {
            var narrativeDetailPageModel = GetNarrativeDetailPageModel();
            // The narrative tab is asked to apply its pending edits before UpdateInsertCitation
            // converts the model to DTOs.
            if (narrativeDetailPageModel != null && narrativeDetailPageModel.HasChanges())
            {
                narrativeDetailPageModel.ApplyChanges();
            }

            // Failures are passed to ProcessSyncException and not rethrown; the daily event and
            // refresh steps still run, and the flag suppresses the success toast.
            var hasSyncError = false;
            try
            {
                await UpdateInsertCitation();
                if (!OfflineManager.IsOfflineMode)
                {
                    await _citationData.LoadCitationAndData(false);
                }
            }
            catch (Exception e)
            {
                hasSyncError = true;
                ProcessSyncException(e);
            }

            if (!hasSyncError & displayFeedbackToast)
            {
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
            }

            // Violations is read without a null check here; the flag is true only for an empty
            // list.
            var violationZeroValue = CitationModel.Violations.Count < 1;
            // A daily event is written only for groups where IsOrio is true, with at least one
            // violation, and while HasChanges still compares against the pre-refresh baseline.
            if (_citationData.IsOrio(CitationModel.GroupId) && !violationZeroValue && HasChanges())
            {
                await InsertOrioDailyEvent(hasSyncError);
            }

            // Reloads the stored citation, reassigning CitationModel and so resetting the change
            // baseline.
            RefreshChanges();
        }

        public void SetFieldDefAndTabs()
        {
            // Needs CitationModel to be set first, since the lookup is keyed by its GroupId.
            ViolationFieldConfig = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("attViolation", FieldDefPageId, CitationModel.GroupId);
            SetFieldDefAndTabs<CitationDetailPage, CitationDetailPageModel>();
        }

        public void RefreshChanges()
        {
            // Looks the citation up by ReferenceId; if none is found, the current model and its
            // baseline stay, so HasChanges can remain true.
            var citation = _citationData.GetCitationByReferenceId(_citation.ReferenceId);
            if (citation != null)
            {
                _citation = citation;
                CitationModel = _citationModelFactory.Create(_citation);
            }
        }

        private NarrativeDetailPageModel GetNarrativeDetailPageModel()
        {
            // Matches the narrative tab by exact page type and returns its BindingContext; null
            // when TabPageList is null, the tab is absent or the context is another type.
            return TabPageList?.FirstOrDefault(x => x.GetType() == typeof(NarrativeDetailPage))?.BindingContext as NarrativeDetailPageModel;
        }

        protected override void AddCustomTabs(List<Page> tabPageList)
        {
            // Reuses an existing print page so rebuilding the tabs does not add a second one;
            // otherwise resolves a new one with this page model as its parent.
            var printPage = TabPageList?.FirstOrDefault(x => x is PrintPage) ??
                            ResolvePageModel<PrintPageModel>(null, this);

            if (printPage != null) tabPageList.Add(printPage);
        }

        protected override async Task NewReport()
        {
            // Creates a new citation in the same group for the current user; Init then repeats the
            // whole setup, including a save.
            var citation = _citationData.NewCitation(CurrentUserId, CitationModel.GroupId);
            await Init(citation);
        }

        /// <summary>
        /// Returns null when every check passes, otherwise the header line followed by one missing
        /// field name per line, e.g. no violations and LocationId 0 give the header plus the names
        /// of the violation tree and location fields.
        /// </summary>
        protected override string VerifyRequiredFields()
        {
            var isValid = true;
            var warning = new StringBuilder();
            warning.AppendLine("The following are required:");

            // Fetching mobile field definition DTOs to get the Name used in validation message
            var citationTypeField = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddCitationType", FieldDefPageId, CitationModel.GroupId, "Citation Type");
            var officerField = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddUserList", FieldDefPageId, CitationModel.GroupId, "Officer");
            var dispositionField = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddDisposition", FieldDefPageId, CitationModel.GroupId, "Disposition");
            var attViolationTreeField = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("attViolation", FieldDefPageId, CitationModel.GroupId, "Violation Tree");
            var specificLocationField = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("Location1", FieldDefPageId, CitationModel.GroupId, "Location");
            
            // A null Violations list makes this comparison false, so only an empty list is
            // flagged.
            if (CitationModel.Violations?.Count <= 0)
            {
                warning.AppendLine(attViolationTreeField.Name);
                isValid = false;
            }

            if (CitationModel.LocationId <= 0)
            {
                warning.AppendLine(specificLocationField.Name);
                isValid = false;
            }

            // Using &= instead of && keeps every validator running, so all missing fields appear
            // in one warning rather than only the first.
            isValid &= ValidateAutoCompleteObject(warning, citationTypeField, CitationModel.CitationType);
            isValid &= ValidateId(warning, officerField, CitationModel.Officer?.Id);            
            isValid &= ValidateAutoCompleteObject(warning, dispositionField, CitationModel.Disposition);

            // Split addresses check each configured part; otherwise the single specific-location
            // field is checked against StreetName.
            if (CitationModel.IsMultipleFieldAddress)
            {
                var configStreetNumber = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbStreetNumber", FieldDefPageId, CitationModel.GroupId, "Street Number");
                var configStreetName = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbStreetName", FieldDefPageId, CitationModel.GroupId, "Street Name");
                var configStreetDirection = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddStreetDirection", FieldDefPageId, CitationModel.GroupId, "Direction");
                var configStreetType = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("ddStreetType", FieldDefPageId, CitationModel.GroupId, "Street Type");
                var configStreetApartment = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbAptSuite", FieldDefPageId, CitationModel.GroupId, "Apt Number");
                var configCity = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCity", FieldDefPageId, CitationModel.GroupId, "City");
                var configState = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbState", FieldDefPageId, CitationModel.GroupId, "State");
                var configZip = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbZip", FieldDefPageId, CitationModel.GroupId, "Zip");
                var configCountry = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("tbCountry", FieldDefPageId, CitationModel.GroupId, "Country");

                isValid &= ValidateText(warning, configStreetName, CitationModel.LocationAddressModel?.StreetName);
                isValid &= ValidateText(warning, configStreetNumber, CitationModel.LocationAddressModel?.StreetNumber);
                isValid &= ValidateAutoCompleteObject(warning, configStreetDirection, CitationModel.LocationAddressModel?.StreetDirection);
                isValid &= ValidateAutoCompleteObject(warning, configStreetType, CitationModel.LocationAddressModel?.StreetType);
                isValid &= ValidateText(warning, configStreetApartment, CitationModel.LocationAddressModel?.Apartment);
                isValid &= ValidateText(warning, configCity, CitationModel.LocationAddressModel?.City);
                isValid &= ValidateText(warning, configState, CitationModel.LocationAddressModel?.State);
                isValid &= ValidateText(warning, configZip, CitationModel.LocationAddressModel?.Zip);
                isValid &= ValidateText(warning, configCountry, CitationModel.LocationAddressModel?.Country);
            }
            else
            {
                var configAddress = FieldDefFieldData.GetMobileFieldConfigByIdFromCache("lblSpecificLocation", FieldDefPageId, CitationModel.GroupId, "Specific Location");
                isValid &= ValidateText(warning, configAddress, CitationModel.LocationAddressModel?.StreetName);
            }

            return isValid ? null : warning.ToString();
        }

        private async Task UpdateInsertCitation()
        {
            // The model is converted onto the existing _citation DTO, and the results are written
            // to the offline sync tables below.
            var citation = CitationModel.ToCitationDto(_citation);

            var report = citation.Report;
            var reportTable = _cacheManager.GetOfflineSyncTable<Report>();
            await reportTable.InsertOrUpdateAsync(report);
            // The report row is written first, and its ReportId is then stamped on the citation,
            // each violation, the address, the narrative and both date rows.
            citation.ReportId = report.ReportId;

            var citationTable = _cacheManager.GetOfflineSyncTable<Citation>();
            await citationTable.InsertOrUpdateAsync(citation);

            var reportViolationTable = _cacheManager.GetOfflineSyncTable<ReportViolation>();
            foreach (var reportViolation in citation.ReportViolations)
            {
                reportViolation.ReportId = report.ReportId;
                await reportViolationTable.InsertOrUpdateAsync(reportViolation);
            }

            // The address is always written, while the narrative is written only when present.
            var address = citation.Report.ReportAddress;
            address.ReportId = report.ReportId;
            var addressTable = _cacheManager.GetOfflineSyncTable<ReportAddress>();
            await addressTable.InsertOrUpdateAsync(address);

            var narrative = citation.Report.Narrative;
            if (narrative != null)
            {
                narrative.ReportId = report.ReportId;
                var narrativeTable = _cacheManager.GetOfflineSyncTable<ReportNarrative>();
                await narrativeTable.InsertOrUpdateAsync(narrative);
            }

            // A missing occurred date falls back to RecordDate, so that row is always written; a
            // missing PaymentDueDate passes null, which deactivates any existing due-date row.
            await UpdateInsertReportDate(citation.Report.OccurredDate?.Date ?? citation.RecordDate, report.ReportId, ReportDateType.OccurredDate, citation.RecordDate);
            await UpdateInsertReportDate(citation.PaymentDueDate?.Date, report.ReportId, ReportDateType.DueDate, citation.RecordDate);
        }

        /// <summary>
        /// Keeps one row per report and date type: with no row and no date nothing happens; no row
        /// plus a date inserts; a row and no date marks it inactive; a row plus a date updates it
        /// and reactivates it.
        /// </summary>
        private async Task UpdateInsertReportDate(DateTime? date, Guid reportId, ReportDateType dateType, DateTime recordDate)
        {
            var isInsert = false;
            var reportDateTable = _cacheManager.GetOfflineSyncTable<ReportDate>();
            var reportDate = reportDateTable.FirstOrDefault(d => d.ReportId == reportId && d.DateTypeId == dateType);
            if (reportDate == null)
            {
                if (!date.HasValue) return;
                isInsert = true;
                reportDate = new ReportDate();
            }
            else if (!date.HasValue)
            {
                reportDate.IsInactive = true;
                await reportDateTable.UpdateAsync(reportDate);
                return;
            }

            reportDate.RecordDate = recordDate;
            reportDate.ReportId = reportId;
            reportDate.DateTypeId = dateType;
            reportDate.Date = date.Value;
            reportDate.IsInactive = false;

            if (isInsert) await reportDateTable.InsertAsync(reportDate);
            else await reportDateTable.UpdateAsync(reportDate);
        }

        /// <summary>
        /// Fallback lookup for the daily event's activity type. For module name "Tickets" the
        /// caller has already tried the false variant; this method tries the true variant, then
        /// switches the ref label to "Citations" and tries false, then true. It shows an error
        /// toast and returns a value below 1 if all of these fail.
        /// </summary>
        private int GetActivityTypeInactiveOrDefault(ref string orioCitationCustomLabelText)
        {
            var activityTypeId = GetDictionaryIdFromPartialText($"REPORT WRITING ({orioCitationCustomLabelText})", "ActivityType", true);
            if (activityTypeId < 1)
            {
                // The ref parameter is rewritten, so the caller's event note uses "Citations" from
                // this point on.
                orioCitationCustomLabelText = "Citations";
                activityTypeId = GetDictionaryIdFromPartialText($"REPORT WRITING ({orioCitationCustomLabelText})", "ActivityType", false);
                if (activityTypeId < 1)
                {
                    activityTypeId = GetDictionaryIdFromPartialText($"REPORT WRITING ({orioCitationCustomLabelText})", "ActivityType", true);
                }

                if (activityTypeId < 1)
                {
                    ErrorToastNotification($"Invalid Activity Type. [{orioCitationCustomLabelText}]", 3);
                }
            }

            return activityTypeId;
        }

        private async Task InsertOrioDailyEvent(bool hasSyncError = false)
        {
            var citationModuleName = _citationData.GetCitationModuleName();
            // The module name is embedded in the text searched, e.g. "REPORT WRITING (Citations)".
            var activityTypeId = GetDictionaryIdFromPartialText($"REPORT WRITING ({citationModuleName})", "ActivityType", false);
            if (activityTypeId < 1)
            {
                activityTypeId = GetActivityTypeInactiveOrDefault(ref citationModuleName);
            }

            var table = _cacheManager.GetOfflineSyncTable<TELRETIA.Portable.DTO.DailyEvent.DailyEvent>();
            var reportId = new Guid(CitationModel.ReportId);
            // Keeps one daily event per report: an existing one is updated, otherwise a new one is
            // created.
            var dailyEvent = table.FirstOrDefault(d => d.ReportId == reportId);
            if (dailyEvent == null) dailyEvent = new TELRETIA.Portable.DTO.DailyEvent.DailyEvent();
            dailyEvent.ReportId = new Guid(CitationModel.ReportId);
            // Uses the citation's occurred date when set, otherwise the current time.
            dailyEvent.RecordDate = CitationModel.CitationOccurredDate ?? DateTime.Now;
            dailyEvent.IsInactive = false;
            dailyEvent.GroupId = CitationModel.GroupId;
            // Falls back to 1 when the current user has no Id.
            dailyEvent.Recorder = CurrentUser.Id ?? 1;
            dailyEvent.UserId = CurrentUser.Id ?? 1;
            dailyEvent.ActivityTypeId = activityTypeId;
            // The event spans from when Init last ran until this save.
            dailyEvent.EventStart = _openedReportDate;
            dailyEvent.EventEnd = DateTime.Now;
            dailyEvent.LocationId = CitationModel.LocationId.ToNullable(-1);
            dailyEvent.Note = $"Working on a {citationModuleName} Report  #{CitationModel.ReportNumber}";
            dailyEvent.IsForCaseReport = false;
            dailyEvent.StreetNumber = CitationModel.LocationAddressModel?.StreetNumber;
            dailyEvent.DirectionId = CitationModel.LocationAddressModel?.StreetDirection?.AutoCompleteObjectId;
            dailyEvent.Street = CitationModel.LocationAddressModel?.StreetName;
            dailyEvent.StreetTypeId = CitationModel.LocationAddressModel?.StreetType?.AutoCompleteObjectId;
            dailyEvent.Apartment = CitationModel.LocationAddressModel?.Apartment;
            dailyEvent.City = CitationModel.LocationAddressModel?.City;
            dailyEvent.State = CitationModel.LocationAddressModel?.State;
            dailyEvent.Zip = CitationModel.LocationAddressModel?.Zip;
            dailyEvent.Country = CitationModel.LocationAddressModel?.Country;

            await table.InsertOrUpdateAsync(dailyEvent);
            if (!OfflineManager.IsOfflineMode)
            {
                try
                {
                    // The status is reset to NotStarted before the daily event data is reloaded
                    // through the cache manager; this happens only when online.
                    DailyEventData.CacheStatus = CacheStatus.NotStarted;
                    await _cacheManager.LoadCacheFor<DailyEventData>(DailyEventData.CacheStatus, p => p.LoadDailyEventAndData());
                }
                catch (Exception e)
                {
                    // Reported only if the citation sync itself succeeded, so one save yields at
                    // most one error report.
                    if (!hasSyncError) ProcessSyncException(e);
                }
            }
        }

        protected override bool HasSaveAndAddNewSupport() => true;

        protected override Task DiscardReportChanges()
        {
            // Restores the snapshot; going through the setter clones it again, so the shown model
            // and the new baseline are separate objects.
            CitationModel = _citationModelOriginal;
            PopPageModel(_citationModelOriginal);
            return Task.CompletedTask;
        }

        public override bool CanSubmit()
        {
            // Submission is allowed when the group is either reviewed or set to bypass web
            // validation in mobile.
            return _citationData.IsReviewed(CitationModel.GroupId) || _citationData.BypassWebValidationInMobile(CitationModel.GroupId);
        }
    }
}
