using TalroNor.Mobile.Forms.Ui.Pages.iTrak.Daily_Log;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyLogFilterListPage : BasePage
    {
    }
}
