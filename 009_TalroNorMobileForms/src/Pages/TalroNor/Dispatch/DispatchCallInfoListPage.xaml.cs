/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML and compiled ahead of time.
 */
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DispatchCallInfoListPage : BasePage
    {
        public DispatchCallInfoListPage()
        {
            // Builds the controls declared in XAML; its named elements are null until this runs.
            InitializeComponent();
        }
    }
}
