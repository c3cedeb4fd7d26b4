/*
 * Builds a compiled-XAML page deriving from BasePage and hides the navigation bar's back button
 * once its components are loaded.
 */
using TalroNor.Mobile.Forms.Pages.iTrak.DailyLog;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyLogInfoFromFilterPage : BasePage
    {
        public DailyLogInfoFromFilterPage()
        {
            InitializeComponent();
            // This has an effect only when the page is hosted in a NavigationPage.
            NavigationPage.SetHasBackButton(this, false);
        }
    }
}
