/*
 * Xamarin.Forms page code-behind that builds its view from compiled XAML and exposes a typed page
 * model.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class BackupOfficerListPage : BasePage
    {
        /// <summary>
        /// Hiding with new means code holding a BasePage reference sees the inherited PageModel,
        /// not this one.
        /// </summary>
        public new BackupOfficerListPageModel PageModel { get; set; }
        public BackupOfficerListPage()
        {
            InitializeComponent();
        }
    }
}
