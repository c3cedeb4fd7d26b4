/*
 * Xamarin.Forms page that loads its compiled XAML and, when nothing set a binding context, creates
 * and initializes a UrlSetupPageModel as its context.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Pages.UrlSetup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class UrlSetupPage : BasePage
    {
        public UrlSetupPage()
        {
            InitializeComponent();

            // A context already present after InitializeComponent is kept; only otherwise is a
            // default model built.
            if (BindingContext == null)
            {
                var vm = new UrlSetupPageModel();
                vm.Init(null);
                BindingContext = vm;
            }
        }
    }
}
