/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML; it adds no logic of
 * its own.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyEventDigitalMediaListPage : BasePage
    {
        public DailyEventDigitalMediaListPage()
        {
            // Builds the controls declared in XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
