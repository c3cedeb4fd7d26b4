/*
 * Shows a citation's violations, adds new ones picked from a violation tree, and opens the fine
 * editor for an existing one. The citation and the field page id are reached through the page
 * chain: the previous CitationDetailPageModel's Parent. When a detail modal returns, ReverseInit
 * recomputes the citation's total fine from its violations.
 */
using System.Linq;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ViolationListPageModel : TalroNorBasePageModel
    {
        private ViolationModel _selectedViolation;

        /// <summary>
        /// Requires the previous page model to be a CitationDetailPageModel; another type makes
        /// this cast fail.
        /// </summary>
        public CitationModel CitationModel => ((CitationDetailPageModel)PreviousPageModel).Parent.CitationModel;
        public int FieldDefPageId => ((CitationDetailPageModel)PreviousPageModel).Parent.FieldDefPageId;
        public ViolationModel SelectedViolation 
        {
            get { return _selectedViolation; }
            set
            {
                // Selection acts only as a trigger: the detail page opens, then the value is
                // cleared and pushed back to the view so the same row can be tapped again.
                _selectedViolation = value;
                OpenViolationDetail(_selectedViolation);
                _selectedViolation = null;
                RaisePropertyChanged(nameof(SelectedViolation));
            }
        }
        
        /// <summary>
        /// Expects the page two levels back to be the CitationTabbedPageModel.
        /// </summary>
        public bool IsReadOnly => ((CitationTabbedPageModel) PreviousPageModel.PreviousPageModel).IsReadOnly;
        public ICommand ViolationSelectedCommand { get; }

        public ViolationListPageModel()
        {
            CloseCommand = GetTapCommand(ExecuteCloseCommand);
            ViolationSelectedCommand = GetTapCommand<ITreeNode>(async e => await ExecuteViolationSelectedCommand(e));
        }

        public override void ReverseInit(object value)
        {
            // The total fine is the sum of all violation fines, e.g. 25.00 and 40.50 give 65.50,
            // and an empty list gives 0.
            CitationModel.FineAmount = CitationModel.Violations.Sum(x => x.FineAmount);
        }

        public void ExecuteCloseCommand()
        {
            PopModalPageModel(CitationModel);
        }

        public async System.Threading.Tasks.Task ExecuteViolationSelectedCommand(ITreeNode e)
        {
            await RunOnUiThreadAsync(() =>
            {
                // Only HViolation nodes add an entry, and other node types are ignored; picking
                // the same violation twice adds two entries.
                if (e is HViolation violation)
                {
                    CitationModel.Violations.Add(new ViolationModel
                    {
                        ViolationId = violation.Id.Value,
                        FineAmount = violation.FineAmount ?? 0.0m,
                        Name = violation.Name,
                        Description = violation.Description
                    });
                }
            });
        }

        public void OpenViolationDetail(ViolationModel violation)
        {
            // Read-only citations never open the editor.
            if (IsReadOnly) return;
            if (violation == null) return;

            PushModalPageModel<ViolationDetailPageModel>(violation);
        }
    }
}
