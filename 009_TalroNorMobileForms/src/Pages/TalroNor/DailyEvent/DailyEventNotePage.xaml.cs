/*
 * A Xamarin.Forms page whose XAML is compiled at build time and which exposes a settable page
 * model.
 */
using TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyEventNotePage : BasePage
    {
        /// <summary>
        /// Stays null until something assigns it, because the constructor never sets it.
        /// </summary>
        public DailyEventNotePageModel PageModel { get; set; }

        public DailyEventNotePage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
