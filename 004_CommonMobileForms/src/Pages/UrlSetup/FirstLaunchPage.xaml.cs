/*
 * Page whose compiled XAML controls are built first, then bound to a FirstLaunchPageModel obtained
 * from DI.Get.
 */
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Pages.UrlSetup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class FirstLaunchPage : BasePage
    {
        public FirstLaunchPage()
        {
            InitializeComponent();

            // Set after InitializeComponent so the bindings declared in XAML already exist and
            // pick up this model.
            BindingContext = DI.Get<FirstLaunchPageModel>();
        }
    }
}
