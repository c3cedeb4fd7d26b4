/*
 * Code-behind for a XAML-compiled page derived from BasePage; its constructor only builds the
 * layout defined in markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DailyEventListPage : BasePage
    {
        public DailyEventListPage()
        {
            // Creates the XAML-defined controls; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
