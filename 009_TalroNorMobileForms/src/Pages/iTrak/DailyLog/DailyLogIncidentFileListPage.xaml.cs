/*
 * Code-behind for a compiled XAML page that carries a page model reference and builds its layout
 * when constructed.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [XamlCompilation(XamlCompilationOptions.Compile), ExcludeFromCodeCoverage]
    public partial class DailyLogIncidentFileListPage
    {
        public PageModels.iTrak.DailyLog.DailyLogIncidentFileListPageModel PageModel { get; set; }

        /// <summary>
        /// InitializeComponent creates the XAML-defined controls, so it must run before anything
        /// touches them.
        /// </summary>
        public DailyLogIncidentFileListPage() => InitializeComponent();
    }
}
