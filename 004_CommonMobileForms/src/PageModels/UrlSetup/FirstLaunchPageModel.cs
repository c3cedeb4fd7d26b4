/*
 * Handles first-launch product choice. Next saves the selected product, then opens URL setup or
 * finishes setup straight away. The tooltip command shows a fixed description for a product. "Not
 * a customer" opens the contact-info page instead. All three commands are built in the
 * constructor, so they are ready before binding.
 */
using System.Windows.Input;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Pages.UrlSetup;

namespace Common.Mobile.Forms.PageModels.UrlSetup
{
    public class FirstLaunchPageModel : BasePageModel
    {
        #region Properties

        public Product SelectedProduct { get; set; }

        public ICommand NextCommand { get; set; }

        public ICommand NotACustomerCommand { get; set; }

        public ICommand TooltipCommand { get; set; }

        #endregion

        #region Constructors

        public FirstLaunchPageModel()
        {
            NextCommand = GetTapCommand(ExecuteNextCommand);
            // The generic overload passes the tapped TooltipProduct as the parameter. A value
            // outside the three cases below shows no alert.
            TooltipCommand = GetTapCommand<TooltipProduct>(ExecuteTooltipCommand);
            NotACustomerCommand = GetTapCommand(ExecuteNotACustomerCommand);
        }

        #endregion

        #region Methods

        private void ExecuteTooltipCommand(TooltipProduct product)
        {
            switch (product)
            {
                case TooltipProduct.Prirotix:
                    AlertNotification("Prirotix", "Can be installed by itself or included with iTrak or TalroNor.");
                    break;
                case TooltipProduct.TalroNor:
                    AlertNotification("TalroNor", "Can be installed by itself or with Prirotix.");
                    break;
                case TooltipProduct.iTrak:
                    AlertNotification("iTrak", "Can be installed by itself or with Prirotix.");
                    break;
            }
        }

        private void ExecuteNextCommand()
        {
            // None means nothing is chosen yet, so nothing is saved and navigation does not move.
            if (SelectedProduct == Product.None)
            {
                return;
            }

            SaveProductInAppSettings();

            // TalroNor or iTrak needs a server URL, so setup opens; a choice with only Prirotix
            // completes setup at once. Any other product is saved but moves nowhere.
            if (SelectedProduct.IsTalroNor() || SelectedProduct.IsITrak())
            {
                // The push is not awaited, so this method returns before the URL setup page
                // appears.
                RootNavigation.PushModalPageAsync<UrlSetupPage>().FireAndForgetSafe();
            }
            else if (SelectedProduct.HasPrirotix())
            {
                App.SetupCompleted();
            }
        }

        private void SaveProductInAppSettings()
        {
            // Loading before assigning means Save starts from the current stored settings, with
            // only Product changed.
            ApplicationSettings.Load();
            ApplicationSettings.Product = SelectedProduct;
            ApplicationSettings.Save();
        }

        private void ExecuteNotACustomerCommand()
        {
            // Fire-and-forget as well: the modal push is started but not awaited.
            RootNavigation.PushModalPageAsync<OptionUserProvideContactInfoPage>().FireAndForgetSafe();
        }

        #endregion
    }
}
