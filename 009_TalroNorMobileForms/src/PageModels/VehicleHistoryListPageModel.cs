/*
 * Loads a vehicle's report history and opens the report behind a tapped row. Init takes the
 * vehicle's group, fetches its history by master vehicle id, stamps each row with the vehicle's
 * plate and fills VehicleHistoriesList. Selecting a row runs SelectedReportCommand, which branches
 * on the report type. Case reports and citations are pulled and read back, while alerts are
 * fetched from the server. Each opens only after a read-permission check; otherwise an error toast
 * is shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using global::TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Page model that lists the reports a searched vehicle appears on and opens the linked case
    /// report, citation or alert when the user may read it.
    /// </summary>
    public class VehicleHistoryListPageModel : TalroNorBasePageModel
    {
        private readonly IVehicleHistoryData _vehicleHistoryData;
        private readonly ICaseReportData _caseReportData;
        private readonly ICitationData _citationData;
        private readonly IBoloData _boloData;

        /// <summary>
        /// Stays -1 until Init copies the vehicle's group into it.
        /// </summary>
        private int _groupId = -1;

        public ObservableRangeCollection<VehicleHistory> VehicleHistoriesList { get; } = new ObservableRangeCollection<VehicleHistory>();

        public int GroupId
        {
            get => _groupId;
            set
            {
                if (_groupId != value)
                {
                    _groupId = value;
                    RaisePropertyChanged();
                }
            }
        }

        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.VehicleSearchReview;

        /// <summary>
        /// Always reads as null so no row stays selected; each selection opens its report.
        /// </summary>
        public VehicleHistory SelectedVehicleHistory
        {
            get => null;
            set
            {
                // A null selection also reaches the command, where the type check drops it.
                SelectedReportCommand.Execute(value);
                RaisePropertyChanged();
            }
        }

        public ICommand SelectedReportCommand { get; }

        public VehicleHistoryListPageModel(IVehicleHistoryData vehicleHistoryData, ICaseReportData caseReportData, ICitationData citationData, IBoloData boloData)
        {
            _vehicleHistoryData = vehicleHistoryData;
            _caseReportData = caseReportData;
            _citationData = citationData;
            _boloData = boloData;
            // Command runs the async lambda without awaiting it, so the setter above returns
            // before the report opens.
            SelectedReportCommand = new Command(async selected => await ExecuteSelectedReportCommand(selected));
        }

        public async Task Init(VehicleModel vehicleModel)
        {
            GroupId = vehicleModel.GroupId;

            DisplayLoading("Loading...");
            try
            {
                // A null answer from the service becomes an empty list, so the rows are cleared
                // instead of left as they were.
                var histories = await _vehicleHistoryData.GetVehicleHistoryByVehicleId(vehicleModel.MasterVehicleId) ?? new List<VehicleHistory>();
                // Each row shows the searched vehicle's plate.
                histories.ForEach(history => history.PlateNumber = vehicleModel.Plate);
                // Runs on the UI thread because it follows an await, and swaps all rows in one
                // update.
                RunOnUiThread(() => VehicleHistoriesList.ReplaceRange(histories));
            }
            finally
            {
                DismissLoading();
            }
        }

        /// <summary>
        /// Anything other than a VehicleHistory is ignored, as are report types not listed.
        /// </summary>
        public async Task ExecuteSelectedReportCommand(object selected)
        {
            if (!(selected is VehicleHistory history))
            {
                return;
            }

            // The loader stays up through the pull and the permission check. The finally dismisses
            // it even when Guid.Parse throws on a ReportId that is not a GUID.
            DisplayLoading("Loading...");
            try
            {
                switch (history.ReportTypeId)
                {
                    case (int)TELRETIA.Common.Enums.ReportType.CaseReport:
                        // The case report is pulled first, then read from the sync tables, and
                        // permission is checked on the report as read.
                        var caseReportGuid = Guid.Parse(history.ReportId);
                        await _caseReportData.PullSingleCaseReportAndData(caseReportGuid, true);
                        var caseReport = _caseReportData.RetrieveCaseReportDetailsFromSyncTables(caseReportGuid);

                        if (_caseReportData.UserCanReadCaseReport(caseReport))
                        {
                            PushPageModel<CaseReportTabbedPageModel>(caseReport);
                        }
                        else
                        {
                            ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                        }
                        break;

                    case (int)TELRETIA.Common.Enums.ReportType.CitationReport:
                        // The permission check uses the reference number before anything is
                        // pulled. If FindCitationId returns no value, nothing opens and no message
                        // is shown.
                        if (await _citationData.UserCanReadCitation(history.ReferenceNumber))
                        {
                            var citationId = await _citationData.FindCitationId(history.ReferenceNumber);
                            if (citationId.HasValue)
                            {
                                await _citationData.PullSingleCitationAndData(citationId.Value, true);
                                PushPageModel<CitationTabbedPageModel>(_citationData.RetrieveCitationDetailsFromSyncTables(citationId.Value));
                            }
                        }
                        else
                        {
                            ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                        }
                        break;

                    case (int)TELRETIA.Common.Enums.ReportType.BoloReport:
                        var boloGuid = Guid.Parse(history.ReportId);
                        // The alert is fetched only for the permission check; the page itself is
                        // opened with the GUID alone.
                        var bolo = await _boloData.RetrieveSingleBoloFromServerForHistory(boloGuid);

                        if (_boloData.UserHasBoloReadPermission(bolo))
                        {
                            await PushPageModelAsync<BoloTabbedPageModel>(boloGuid);
                        }
                        else
                        {
                            ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorNoPermissionToView, 3);
                        }
                        break;
                }
            }
            finally
            {
                DismissLoading();
            }
        }
    }
}
