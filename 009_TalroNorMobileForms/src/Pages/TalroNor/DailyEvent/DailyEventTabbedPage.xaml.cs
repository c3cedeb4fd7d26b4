using TalroNor.Mobile.Forms.CustomPages;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    /// <summary>
    /// Daily Event select Tabbed Page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DailyEventTabbedPage : BindableTabbedPage
    {
        /// <summary>
        /// Constructs a new instance of DailyEventTabbedPage
        /// </summary>
        public DailyEventTabbedPage()
        {
            // Loads the XAML, which binds toolbar items and tabs to ToolBarItemList and PageList.
            InitializeComponent();
            // Hides the navigation bar back button so users cannot leave this screen by going
            // back.
            NavigationPage.SetHasBackButton(this, false);
        }
    }
}
