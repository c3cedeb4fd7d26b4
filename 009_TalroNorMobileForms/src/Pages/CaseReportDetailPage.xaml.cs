using Common.Mobile.Core.Services;
using Prirotix.Mobile.Forms;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class CaseReportDetailPage : BasePage
    {
        public CaseReportDetailPage()
        {
            // Builds the layout from the compiled markup; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
