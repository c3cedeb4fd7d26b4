/*
 * Modal page model for one incident type taken from a case report's list. It shows the item,
 * closes with no result on Cancel, and on a confirmed Delete removes the item from the incident
 * types of the case report that the list page model exposes. It relies on having been pushed from
 * IncidentTypeListPageModel.
 */
using System.Windows.Input;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TalroNor.Mobile.Resources;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace TalroNor.Mobile.Forms.PageModels
{
    public class IncidentTypeDetailPageModel : TalroNorBasePageModel
    {
        private IncidentTypeModel _incidentTypeModel;

        public IncidentTypeModel IncidentTypeModel
        {
            get => _incidentTypeModel;
            set
            {
                // Skips the change notification when the same model is assigned again.
                if (Equals(_incidentTypeModel, value)) return;
                _incidentTypeModel = value;
                RaisePropertyChanged("IncidentTypeModel");
            }
        }

        /// <summary>
        /// Assumes this page was pushed from the incident type list; another previous page model
        /// makes the cast throw.
        /// </summary>
        public IncidentTypeListPageModel Parent => (IncidentTypeListPageModel) PreviousPageModel;

        public ICommand CancelCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }

        public IncidentTypeDetailPageModel()
        {
            CancelCommand = GetTapCommand(ExecuteCancelCommand);
            DeleteCommand = GetTapCommand(async () => { await ExecuteDeleteCommand(); });
        }

        public void Init(IncidentTypeModel incidentTypeModel)
        {
            // A null argument keeps whatever model is already shown.
            if (incidentTypeModel == null)
            {
                return;
            }
            IncidentTypeModel = incidentTypeModel;
        }

        public void ExecuteCancelCommand()
        {
            PopModalPageModel(null);
        }

        private async Task ExecuteDeleteCommand()
        {
            var confirmed = await ConfirmDelete();
            if (confirmed)
            {
                DisplayLoading(LabelResources.Deleting);

                // Removes the item from the shared report model right away. It is saved only when
                // the case report itself is synced.
                Parent.CaseReportModel.IncidentTypes.Remove(IncidentTypeModel);

                SuccessToastNotification(NotificationResources.SuccessDeletedSuccessfully, 3);
                PopModalPageModel(null);
                DismissLoading();
            }
        }
    }
}
