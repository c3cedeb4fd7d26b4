/*
 * Shows a case report's incident types and lets the user add or open them. The report model is not
 * held here. It is read through PreviousPageModel, which must be the CaseReportDetailPageModel
 * whose Parent owns the model, and the read-only flag comes from the tabbed page model two levels
 * back. Picking a tree node adds a new incident type, and picking a list item opens its detail
 * page modally.
 */
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using System;
using System.Threading.Tasks;
using TELRETIA.Dto.Interface;
using TELRETIA.Common.Enums;

// ReSharper disable once CheckNamespace
namespace TalroNor.Mobile.Forms.PageModels
{
    public class IncidentTypeListPageModel : TalroNorBasePageModel
    {
        private IncidentTypeModel _selectedIncidentTypeModel;
        /// <summary>
        /// Read on every access, so it always reflects the tabbed page's current model, including
        /// after a refresh replaces it.
        /// </summary>
        public CaseReportModel CaseReportModel => ((CaseReportDetailPageModel)PreviousPageModel).Parent.CaseReportModel;
        public int FieldDefPageId => (int) FieldDefPageEnum.Page.CaseReportMain;

        public IncidentTypeModel SelectedIncidentType
        {
            get => _selectedIncidentTypeModel;
            set
            {
                // Selection acts as a tap. The detail page opens and the selection is cleared, so
                // picking the same item again fires again.
                _selectedIncidentTypeModel = value;
                ExecuteSelectedIncidentType(_selectedIncidentTypeModel);
                _selectedIncidentTypeModel = null;
                RaisePropertyChanged(nameof(SelectedIncidentType));
            }
        }

        /// <summary>
        /// Assumes a list, then detail, then tabbed page chain of previous page models; other
        /// orders make the cast throw.
        /// </summary>
        public bool IsReadOnly => ((CaseReportTabbedPageModel)PreviousPageModel.PreviousPageModel).IsReadOnly;

        public ICommand IncidentTypeTreeSelectedCommand { get; private set; }

        public IncidentTypeListPageModel()
        {
            CloseCommand = GetTapCommand(ExecuteCloseCommand);

            IncidentTypeTreeSelectedCommand = GetTapCommand<ITreeNode>(async e => { await ExecuteIncidentTypeTreeSelectedCommand(e); });
            
        }

        public void ExecuteCloseCommand()
        {
            // Passes the shared report model back to the detail page when closing.
            PopModalPageModel(CaseReportModel);
        }

        public void ExecuteSelectedIncidentType(IncidentTypeModel incidentTypeModel)
        {
            // Read-only reports still show the list but never open the detail page.
            if (IsReadOnly)
            {
                return;
            }
            if (incidentTypeModel == null)
            {
                return;
            }
            PushModalPageModel<IncidentTypeDetailPageModel>(incidentTypeModel);
        }

        public async Task ExecuteIncidentTypeTreeSelectedCommand(ITreeNode e)
        {
            DisplayLoading("Loading...");
            // Runs the add on a worker thread while the loading overlay shows.
            await Task.Run(() =>
            {
                // New rows carry Id -1 and this report's Id. The node must have an Id, since
                // .Value is read.
                var incidentType = new IncidentTypeModel
                {
                    Id = -1,
                    Name = e.FullString,
                    RecordDate = DateTime.Now,
                    Recorder = ZenmerelMobileSession.CurrentUserId,
                    ReportId = CaseReportModel.Id,
                    IncidentTypeId = e.Id.Value
                };

                CaseReportModel.IncidentTypes.Add(incidentType);
            });
            DismissLoading();
        }

    }
}
