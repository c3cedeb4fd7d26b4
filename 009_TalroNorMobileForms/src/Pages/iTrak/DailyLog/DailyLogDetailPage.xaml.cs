/*
 * Code-behind for a XAML-compiled page, excluded from code coverage, whose constructor only loads
 * its markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DailyLogDetailPage : BasePage
    {
        public DailyLogDetailPage()
        {
            // Builds the controls declared in the XAML; it must run before any of them is used.
            InitializeComponent();
        }
    }
}
