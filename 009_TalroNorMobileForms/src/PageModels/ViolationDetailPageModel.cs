/*
 * Edits the fine on one violation in a modal page. Init shows the model's fine as two-decimal
 * text. Save parses the text back into the model, and Cancel asks for confirmation only when the
 * parsed text differs from the stored fine. Delete removes the violation from the citation held by
 * the list page. Every path that closes the page pops the modal with an empty object.
 */
using System;
using System.Windows.Input;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ViolationDetailPageModel : TalroNorBasePageModel
    {
        private ViolationModel _violationModel;
        /// <summary>
        /// Raw text bound to the entry; the model is touched only by ExecuteSaveCommand.
        /// </summary>
        private string _fineAmount;

        public ViolationModel ViolationModel
        {
            get { return _violationModel; }
            set
            {
                if (Equals(_violationModel, value) == false)
                {
                    _violationModel = value;
                    RaisePropertyChanged(nameof(ViolationModel));
                }
            }
        }

        public string FineAmount
        {
            get { return _fineAmount; }
            set
            {
                if (Equals(_fineAmount, value) == false)
                {
                    _fineAmount = value;
                    RaisePropertyChanged(nameof(FineAmount));
                }
            }
        }

        /// <summary>
        /// Assumes this page was pushed by ViolationListPageModel; any other previous page makes
        /// the cast fail.
        /// </summary>
        public ViolationListPageModel Parent => (ViolationListPageModel)PreviousPageModel;

        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ViolationDetailPageModel()
        {
            CancelCommand = GetTapCommand(async () => await ExecuteCancelCommand());
            SaveCommand = GetTapCommand(ExecuteSaveCommand);
            DeleteCommand = GetTapCommand(async () => await ExecuteDeleteCommand());
        }

        public void Init(ViolationModel violationModel)
        {
            if (violationModel == null) return;

            ViolationModel = violationModel;
            // Rounded to two places and formatted, e.g. a fine of 7.5 shows as "7.50".
            FineAmount = Math.Round(ViolationModel.FineAmount, 2).ToString("0.00");
        }

        public async System.Threading.Tasks.Task ExecuteCancelCommand()
        {
            // Text that fails to parse counts as 0, so clearing the field on a fine of 25.00
            // triggers the discard prompt.
            var parsedFineAmount = ParseFineAmount();

            // A confirmed discard leaves the model's fine as it was.
            if (parsedFineAmount != ViolationModel.FineAmount)
            {
                var isCancelled = await DisplayDiscardChanges(NotificationResources.ConfirmationLoseChangesTitle, NotificationResources.ConfirmationLoseChanges, "Discard", "Keep Editing");
                if (!isCancelled) return;
            }

            PopModalPageModel(new object());
        }

        public void ExecuteSaveCommand()
        {
            var parsedFineAmount = ParseFineAmount();
            // Compares decimal values, not text, so typing "25" over "25.00" counts as no change.
            if (parsedFineAmount != ViolationModel.FineAmount)
            {
                ViolationModel.FineAmount = parsedFineAmount;
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully, 3);
            }
            else
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3);    
            }
            
            PopModalPageModel(new object());
        }

        public async System.Threading.Tasks.Task ExecuteDeleteCommand()
        {
            var shouldDelete = await ConfirmDelete();
            if (shouldDelete)
            {
                DisplayLoading("Loading...");
                // Removes the violation from the parent citation's list by equality; the popped
                // modal then closes the detail page.
                Parent.CitationModel.Violations.Remove(ViolationModel);
                SuccessToastNotification(NotificationResources.SuccessDeletedSuccessfully, 3);
                PopModalPageModel(new object());
                DismissLoading();
            }
        }

        private decimal ParseFineAmount()
        {
            // Parses with the current culture and falls back to 0 when that fails.
            return decimal.TryParse(FineAmount, out var fineAmount) ? fineAmount : 0;
        }
    }
}
