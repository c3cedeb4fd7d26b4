/*
 * Code-behind for a XAML-compiled Xamarin.Forms page that holds a settable page model and only
 * builds its XAML-defined layout.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DailyEventDetailPage : BasePage
    {
        public DailyEventDetailPageModel PageModel { get; set; }

        public DailyEventDetailPage()
        {
            // Builds the controls declared in the page's XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}
