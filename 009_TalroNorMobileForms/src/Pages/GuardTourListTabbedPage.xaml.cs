/*
 * Builds the tabbed guard-tour list page from its compiled XAML. If the application settings
 * service resolves, it loads the settings and hides the navigation back button when the guard tour
 * mode is either standalone mode.
 */
using Common.Mobile.Core.Enums;
using TalroNor.Mobile.Forms.CustomPages;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuardTourListTabbedPage : BindableTabbedPage
    {
        public GuardTourListTabbedPage()
        {
            InitializeComponent();
            var appSettings = Common.Mobile.Core.Utilities.DI.Get<Common.Mobile.Core.Interfaces.IApplicationSettings>();

            // Without a registered settings service, construction stops here and the default back
            // button stays.
            if (appSettings == null)
            {
                return;
            }

            appSettings.Load();

            // Any other mode leaves the back button as the navigation page sets it.
            if (appSettings.GuardTourMode == GuardTourMode.GuardTourStandAlone || appSettings.GuardTourMode == GuardTourMode.CleanTraqStandAlone)
            {
                NavigationPage.SetHasBackButton(this, false);
            }
        }
    }
}
