/*
 * Code-behind for the guard tour status notification page. The constructor builds the compiled
 * XAML layout, and PageModel holds a settable page model.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class GuardTourStatusNotificationPage : BasePage
    {
        public PageModels.GuardTourStatusNotificationPageModel PageModel { get; set; }

        public GuardTourStatusNotificationPage()
        {
            // Creates the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
