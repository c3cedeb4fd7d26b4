/*
 * Code-behind for a Xamarin.Forms dashboard page that derives from BasePage and does nothing
 * beyond building its controls from the page's XAML, which is compiled at build time.
 */
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using Prirotix.Mobile.Core;
using TalroNor.Mobile.Forms.Dialogs;
using TalroNor.Mobile.Forms.Domain.Interface;
using TalroNor.Mobile.Forms.Domain.Interface.iTrak.DailyLog;
using TalroNor.Mobile.Forms.Domain.Interface.iTrak.IncidentFile;
using TalroNor.Mobile.Forms.Navigation;
using TalroNor.Mobile.Forms.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : BasePage
    {
        public DashboardPage()
        {
            // Builds the controls declared in the XAML, so anything that uses named elements must
            // run after this call.
            InitializeComponent();
        }
    }
}
