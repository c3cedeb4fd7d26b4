/*
 * A compiled XAML page that does nothing beyond building its layout in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class BackupOfficerDetailPage : BasePage
    {
        public BackupOfficerDetailPage()
        {
            InitializeComponent();
        }
    }
}
