/*
 * Shows the history of one property and opens the report behind a chosen history row. Init sets
 * the heading and loads the history for the property id. It surfaces the returned error text only
 * when that text contains "30". Selecting a row goes through SelectedReportCommand to
 * ExecuteSelectedReportCommand, which branches on the report type. For case reports, citations or
 * Bolos, it checks read permission, then either pushes the matching tabbed page or shows a
 * no-permission error.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Resources;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class PropertyHistoryListPageModel : TalroNorBasePageModel
    {
        private readonly IPropertyHistoryData _propertyHistoryData;
        private readonly ICaseReportData _caseReportData;
        private readonly ICitationData _citationData;
        private List<PropertyHistory> _propertyHistoryList;
        private readonly IBoloData _boloData;

        public List<PropertyHistory> PropertyHistoryList
        {
            get => _propertyHistoryList;
            set
            {
                _propertyHistoryList = value;
                RaisePropertyChanged(nameof(PropertyHistoryList));
            }
        }
        public PropertyHistory SelectedPropertyHistory
        {
            // The getter always returns null, so the list never keeps a selection. Each set goes
            // straight to SelectedReportCommand, null included.
            get => null;
            set
            {
                SelectedReportCommand.Execute(value);
            }
        }
        /// <summary>
        /// Set during Init without a change notification.
        /// </summary>
        public string PropertyHistoryLabel { get; set; }
        public ICommand SelectedReportCommand { get; set; }

        public PropertyHistoryListPageModel(IPropertyHistoryData propertyHistoryData, ICaseReportData caseReportData, ICitationData citationData, IBoloData boloData)
        {
            _propertyHistoryData = propertyHistoryData;
            _caseReportData = caseReportData;
            _citationData = citationData;
            _boloData = boloData;
            SelectedReportCommand = new Command(async selected => {
                await ExecuteSelectedReportCommand(selected);
            });
        }

        public async Task Init(PropertyModel propertyModel)
        {
            DisplayLoading("Loading...");
            // An empty or null description falls back to "Property", giving "History for
            // Property".
            var propertyDescription = !string.IsNullOrEmpty(propertyModel.Description) ? propertyModel.Description : "Property";
            PropertyHistoryLabel = $"History for {propertyDescription}";
            
            var (history, errorMsg) = await _propertyHistoryData.GetPropertyHistoryById(propertyModel.PropertyId);
            
            if (!string.IsNullOrEmpty(errorMsg))
            {
                // Error texts without "30" are dropped silently, and the returned history is
                // assigned either way.
                if (errorMsg.Contains("30"))
                {
                    //error message when there is MAXROW record
                    InfoToastNotification(errorMsg,3);
                }
            }

            PropertyHistoryList = history;
            DismissLoading();
        }

        public async Task ExecuteSelectedReportCommand(object selectedReportHistoryObject)
        {
            // Null or any non-PropertyHistory argument is ignored. A ReportTypeId outside the
            // three cases below also does nothing.
            if (!(selectedReportHistoryObject is PropertyHistory selectedReportHistory))
            {
                return;
            }
            switch (selectedReportHistory.ReportTypeId)
            {
                case (int) TELRETIA.Common.Enums.ReportType.CaseReport:
                    DisplayLoading("Loading...");
                    // Case reports and Bolos need ReportId to be a GUID string; citations are
                    // located by ReferenceNumber instead.
                    var caseReportGuid = Guid.Parse(selectedReportHistory.ReportId);
                    // The pull is awaited before the case report is read back from the sync tables
                    // and its permission is checked.
                    await _caseReportData.PullSingleCaseReportAndData(caseReportGuid, true);
                    var caseReport = _caseReportData.RetrieveCaseReportDetailsFromSyncTables(caseReportGuid);
                    
                    bool canReadCaseReport = _caseReportData.UserCanReadCaseReport(caseReport);
                    if (canReadCaseReport)
                    {
                        PushPageModel<CaseReportTabbedPageModel>(caseReport);
                    }
                    else
                    {
                        ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                    }
                    DismissLoading();
                    break;
                case (int) TELRETIA.Common.Enums.ReportType.CitationReport:
                    DisplayLoading("Loading...");

                    // Citation permission is checked by reference number before any pull. If no
                    // citation id is found, nothing opens and no message is shown.
                    bool canReadCitation = await _citationData.UserCanReadCitation(selectedReportHistory.ReferenceNumber);
                    if (canReadCitation)
                    {
                        var citationId = await _citationData.FindCitationId(selectedReportHistory.ReferenceNumber);
                        if (citationId.HasValue)
                        {
                            await _citationData.PullSingleCitationAndData((int)citationId, true);
                            var citation =_citationData.RetrieveCitationDetailsFromSyncTables((int)citationId);
                            PushPageModel<CitationTabbedPageModel>(citation);
                        }
                    }
                    else
                    {
                        ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                    }
                    DismissLoading();
                    break;
                case (int) TELRETIA.Common.Enums.ReportType.BoloReport:
                    DisplayLoading("Loading...");
                    var boloGuid = Guid.Parse(selectedReportHistory.ReportId);

                    // The Bolo is fetched only to check permission; the page is pushed with the
                    // GUID, not with the fetched object.
                    var bolo = await _boloData.RetrieveSingleBoloFromServerForHistory(boloGuid);
                    bool canReadBolo = _boloData.UserHasBoloReadPermission(bolo);

                    if (canReadBolo)
                    {
                        await PushPageModelAsync<BoloTabbedPageModel>(boloGuid);
                    }
                    else
                    {
                        ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                    }
                    DismissLoading();
                    break;
            }
        }
    }
}
