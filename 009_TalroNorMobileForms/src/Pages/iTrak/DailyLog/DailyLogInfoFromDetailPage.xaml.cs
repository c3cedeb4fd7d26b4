/*
 * Code-behind for a page whose XAML is compiled at build time; its constructor only loads that
 * markup.
 */
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyLogInfoFromDetailPage : BasePage
    {
        public DailyLogInfoFromDetailPage()
        {
            // Must run before any element named in the XAML is used.
            InitializeComponent();
        }
    }
}
