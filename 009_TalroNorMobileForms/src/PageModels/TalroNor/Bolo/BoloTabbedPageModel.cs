/*
 * Hosts a read-only bolo report in the shared ReportTabbedPageModel tabs. Init accepts a cached
 * Bolo DTO, a string dictionary carrying "reportId", or a Guid for report-history viewing, and
 * turns it into a BoloModel through IBoloModelFactory. Setting BoloModel raises the report-model
 * change that BoloDetailPageModel listens to. Except in history viewing, opening the report ends
 * with Sync, which marks the bolo as read for the current user. Saving, submitting and
 * save-and-new are switched off, and discarding just pops the page.
 */
namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo
{
    using TELRETIA.Common.Enums;
    using TELRETIA.Mobile.Core.Services.TalroNor;
    using TELRETIA.Portable.DTO.Bolo;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AppCenter.Analytics;
    using global::TalroNor.Mobile.Forms.Factories.TalroNor;
    using global::TalroNor.Mobile.Forms.Models.TalroNor;
    using global::TalroNor.Mobile.Forms.Models;
    using global::TalroNor.Mobile.Forms.Pages.TalroNor.Bolo;

    public class BoloTabbedPageModel : ReportTabbedPageModel, IBoloTabbedPageModel
    {
        #region Local Variables

        private readonly IBoloData _boloData;
        private readonly IBoloModelFactory _boloModelFactory;

        private Bolo _bolo;
        private BoloModel _boloModel;
        private bool _isForSearchReportHistoryViewing;
        #endregion

        #region Public Properties

        /// <summary>
        /// Besides raising its own change, this calls RaiseReportModelChanged, which the detail
        /// page model handles by showing the location again.
        /// </summary>
        public BoloModel BoloModel
        {
            get => _boloModel;
            set
            {
                _boloModel = value;
                RaisePropertyChanged(nameof(BoloModel));
                RaiseReportModelChanged();
            }
        }

        public int FieldDefPageId => (int)FieldDefPageEnum.Page.BoloReportMain;
        /// <summary>
        /// Gives the base class the current BoloModel as its report model.
        /// </summary>
        public override IReportModel ReportModel => BoloModel;
        #endregion

        #region ReportTabbedPageModel Implementation

        protected override string ReportName => "Bolo";

        protected override ZenmerelModuleType ModuleType => ZenmerelModuleType.Bolo;

        protected override ReportType ReportType => ReportType.BoloReport;

        protected override SubReportType MainSubReportType => SubReportType.BoloMain;

        protected override object ReportDto => _bolo;
        #endregion

        #region Constructor

        public BoloTabbedPageModel(IBoloData boloData, ISubReportTypeData subReportTypeData, IBoloModelFactory boloModelFactory)
                : base(boloData, subReportTypeData)
        {
            _boloData = boloData;

            _boloModelFactory = boloModelFactory;
        }
        #endregion

        #region Public Methods

        public async Task Init(object bolo)
        {
            Analytics.TrackEvent("Bolo Opened");
            if (bolo == null)
            {
                return;
            }

            // Handlers on the previous model are cleared before it is replaced.
            BoloModel?.ClearEventHandlers();
            if (bolo is Bolo data)
            {
                _bolo = data;
                BoloModel = _boloModelFactory.Create(data);
            }
            else if (bolo is IDictionary<string, string> literal)
            {
                // The "reportId" value must be a Guid string; Guid.Parse below throws if it is
                // missing or malformed.
                literal.TryGetValue("reportId", out var reportIdStr);

                // Online, the single bolo is first pulled from the server into the cache; offline,
                // whatever is already cached is used. The finally dismisses the loading indicator
                // even if the pull throws, though the exception still leaves Init.
                if (!OfflineManager.IsOfflineMode)
                {
                    DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Loading);
                    try
                    {
                        await _boloData.PullSingleBoloData(Guid.Parse(reportIdStr));
                    }
                    finally
                    {
                        DismissLoading();
                    }
                }

                _bolo = _boloData.GetBoloFromCacheByReportId(Guid.Parse(reportIdStr));
                BoloModel = _boloModelFactory.Create(_bolo);
            }
            else if (bolo is Guid guid)
            {
                // History viewing builds the model from the Guid alone and leaves _bolo unset; the
                // flag makes Init return before Sync, which reads _bolo.
                _isForSearchReportHistoryViewing = true;
                BoloModel = await _boloModelFactory.CreateForReportHistoryViewing(guid);
            }

            // Every path ends read-only. BoloModel is assigned before the tabs are built with
            // BoloDetailPage and BoloDetailPageModel, whose Init reads Parent.BoloModel.
            IsReadOnly = true;
            SetupToolbarItems();
            this.SetFieldDefAndTabs<BoloDetailPage, BoloDetailPageModel>();

            if (_isForSearchReportHistoryViewing)
            {
                return;
            }

            DisplayLoading(global::TalroNor.Mobile.Resources.LabelResources.Saving);
            await Sync(false);
            DismissLoading();
        }

        /// <summary>
        /// The report is read-only, so there is never anything to save, submit, verify or add anew;
        /// the overrides below all return the matching empty answer.
        /// </summary>
        public override bool HasChanges()
        {
            return false;
        }

        public override async Task Sync(bool displayFeedbackToast = true)
        {
            try
            {
                // Marks the bolo read for CurrentUserId, passing on the offline flag; any failure
                // is handed to ProcessSyncException instead of leaving Sync.
                await _boloData.MarkAsRead(CurrentUserId, _bolo.ReportId, OfflineManager.IsOfflineMode);
            }
            catch (Exception ex)
            {
                ProcessSyncException(ex);
            }
        }

        public override bool CanSubmit()
        {
            return false;
        }

        protected override string VerifyRequiredFields()
        {
            return null;
        }

        protected override bool HasSaveAndAddNewSupport()
        {
            return false;
        }

        protected override Task DiscardReportChanges()
        {
            // Pops this page, passing back the current BoloModel.
            PopPageModel(_boloModel);
            return Task.CompletedTask;
        }

        protected override Task NewReport()
        {
            return Task.CompletedTask;
        }

        #endregion
    }
}
