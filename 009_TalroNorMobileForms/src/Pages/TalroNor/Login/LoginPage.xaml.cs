/*
 * Login screen with no navigation bar that reports offline and sync support to its base page and,
 * each time it appears, binds a LoginPageModel and awaits its Init.
 */
using System.Threading.Tasks;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Login {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BasePage {
        public LoginPage() {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        protected override bool IsOfflineSupported() {
            return true;
        }

        protected override bool IsSyncSupported() {
            return true;
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            Task initTask = null;
            // The model is created on first appearance only; later appearances reuse it but still
            // rerun Init.
            if (BindingContext == null) {
                var pageModel = new LoginPageModel();
                initTask = pageModel.Init(null);
                // Init has already started here, so its synchronous part runs before the page is
                // bound.
                BindingContext = pageModel;
            } else {
                // Throws InvalidCastException if the BindingContext was set to any other type.
                initTask = ((LoginPageModel)BindingContext).Init(null);
            }
            await initTask;
        }
    }
}
