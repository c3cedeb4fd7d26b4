/*
 * XAML page code-behind whose compiled markup is loaded once, on construction.
 */
namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    using System.Diagnostics.CodeAnalysis;

    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DailyLogFilterListPage : BasePage
    {
        public DailyLogFilterListPage()
        {
            // Named XAML elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
