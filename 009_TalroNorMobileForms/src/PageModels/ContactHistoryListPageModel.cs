/*
 * Lists a contact's past reports and opens the one the user picks. Init takes a ContactModel,
 * labels the list with the contact's name, and loads the history through ContactHistoryData by
 * MasterNameId. Selecting a row sends it to ExecuteSelectedReportCommand. That method switches on
 * ReportTypeId: it pulls the case report, citation or BOLO from its data service, checks the
 * user's read permission, and then either pushes the matching tabbed page or shows a no-permission
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.PageModels.TalroNor;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactHistoryListPageModel : TalroNorBasePageModel
    {
        readonly ContactHistoryData _contactHistoryData;
        private readonly ICaseReportData _caseReportData;
        private readonly ICitationData _citationData;
        private readonly IBoloData _boloData;

        List<ContactHistory> _contactHistoryList;
        public List<ContactHistory> ContactHistoryList
        {
            get => _contactHistoryList;
            set
            {
                _contactHistoryList = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// The getter always returns null, so the bound list holds no selection and each tap goes
        /// straight to SelectedReportCommand.
        /// </summary>
        public ContactHistory SelectedContactHistory
        {
            get => null;
            set
            {
                SelectedReportCommand.Execute(value);
            }
        }

        public string ContactHistoryLabel { get; set; }
        public ICommand SelectedReportCommand { get; set; }



        public ContactHistoryListPageModel(
            ContactHistoryData contactHistoryData,
            ICaseReportData caseReportData,
            ICitationData citationData,
            IBoloData boloData)
        {
            _contactHistoryData = contactHistoryData;
            _caseReportData = caseReportData;
            _citationData = citationData;
            _boloData = boloData;
            SelectedReportCommand = new Command(async (selected) => await ExecuteSelectedReportCommand(selected));
        }

        /// <summary>
        /// GetContactHistoryById returns the history list and an error message together.
        /// </summary>
        public async Task Init(ContactModel contactModel)
        {
            DisplayLoading("Loading...");

            ContactHistoryLabel = "History for " + contactModel.LastName + ", " + contactModel.FirstName;

            var (contactHistoryTask, errorMessageTask) = await _contactHistoryData.GetContactHistoryById(contactModel.MasterNameId);
            List<ContactHistory> contactHistoryList = contactHistoryTask;
            string errorMessage = errorMessageTask;

            // Only an error message containing "30" is shown, as an info toast. Other messages are
            // dropped, and the returned list is bound either way.
            if (!string.IsNullOrEmpty(errorMessage)
                && errorMessage.Contains("30"))
            {
                InfoToastNotification(errorMessage);
            }
            ContactHistoryList = contactHistoryList;

            DismissLoading();
        }
        /// <summary>
        /// A row that is not a ContactHistory, or an unlisted ReportTypeId, does nothing. In each
        /// handled case the loading overlay is shown first and dismissed after the permission
        /// result is handled.
        /// </summary>
        public async Task ExecuteSelectedReportCommand(object selectedReportHistoryObject)
        {
            ContactHistory selectedReportHistory = selectedReportHistoryObject as ContactHistory;
            if (selectedReportHistory is null)
            {
                return;
            }

            switch (selectedReportHistory.ReportTypeId)
            {
                // Case Report
                case 103:
                    {
                        DisplayLoading("Loading...");
                        // Guid.Parse throws a FormatException when ReportId is not a GUID string.
                        var reportId = Guid.Parse(selectedReportHistory.ReportId);
                        // The report is pulled into the local sync tables first, because the
                        // details and the permission check are read from there.
                        await _caseReportData.PullSingleCaseReportAndData(reportId, true);

                        var caseReport = _caseReportData.RetrieveCaseReportDetailsFromSyncTables(reportId);
                        bool readPermission = _caseReportData.UserCanReadCaseReport(caseReport);

                        if (readPermission)
                        {
                            PushPageModel<CaseReportTabbedPageModel>(caseReport);
                        }
                        else
                        {
                            ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView);
                        }
                        DismissLoading();
                        break;
                    }
                // Citation
                case 111:
                    {
                        DisplayLoading("Loading...");
                        // The permission check for citations runs before the pull, using only the
                        // reference number.
                        bool readPermission = await _citationData.UserCanReadCitation(selectedReportHistory.ReferenceNumber, null);
                        if (readPermission)
                        {
                            int? citationId = await _citationData.FindCitationId(selectedReportHistory.ReferenceNumber);
                            // If no citation id is found for the reference number, nothing is
                            // opened and the overlay just closes.
                            if (citationId != null)
                            {
                                await _citationData.PullSingleCitationAndData((int)citationId, true);
                                var citation = _citationData.RetrieveCitationDetailsFromSyncTables((int)citationId);
                                PushPageModel<CitationTabbedPageModel>(citation);
                            }
                        }
                        else
                        {
                            ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView);
                        }
                        DismissLoading();
                        break;
                    }
                // BOLO
                case 113:
                    {
                        DisplayLoading("Loading...");
                        var reportId = Guid.Parse(selectedReportHistory.ReportId);
                        // The BOLO is fetched from the server only to check permission. The tabbed
                        // page receives just the report id.
                        var iTrakBolo = await _boloData.RetrieveSingleBoloFromServerForHistory(reportId);
                        bool boloPermission = _boloData.UserHasBoloReadPermission(iTrakBolo);
                        if (boloPermission)
                        {
                            await PushPageModelAsync<BoloTabbedPageModel>(reportId);
                        }
                        else
                        {
                            ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView);
                        }
                        DismissLoading();
                        break;
                    }
            }
        }
    }
}
