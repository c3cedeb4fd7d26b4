using Prirotix.Mobile.Core.Controls;
using TalroNor.Mobile.Core.ViewModels.TalroNor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PassDownLogListPage : BasePage
    {
    }
}
