/*
 * Xamarin.Forms page whose compiled XAML is loaded by the constructor, exposing a page model that
 * callers assign.
 */
using TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyLogInfoFromListPage : BasePage
    {
        public DailyLogInfoFromListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing here sets this property, so it stays null until a caller assigns it.
        /// </summary>
        public DailyLogInfoFromListPageModel PageModel { get; set; }
    }
}
