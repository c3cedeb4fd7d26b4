/*
 * A page without a back button that creates and initializes its own page model on first appearance
 * and reports no sync or offline support.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalroNor.Mobile.Forms.PageModels;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ServerUnavailablePage : BasePage
    {
        public ServerUnavailablePage()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A binding context set earlier, whether by the caller or a previous appearance, is
            // kept rather than replaced.
            if (BindingContext == null)
            {
                var model = new ServerUnavailablePageModel();

                model.Init();

                BindingContext = model;
            }
        }

        protected override bool IsSyncSupported()
        { return false; }
        protected override bool IsOfflineSupported()
        { return false; }
    }
}
