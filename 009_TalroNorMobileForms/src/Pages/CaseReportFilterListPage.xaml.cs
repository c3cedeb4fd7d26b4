using Common.Mobile.Forms.Utils;
using TELRETIA.Common.Converters;
using Prirotix.Mobile.Core.Utils;
using TalroNor.Mobile.Core.Model;
using TalroNor.Mobile.Core.Shared;
using TalroNor.Mobile.Forms.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseReportFilterListPage : BasePage
    {
        public CaseReportFilterListPage()
        {
            // Builds the XAML layout; named elements stay null until this runs, so keep it first.
            InitializeComponent();
        }
    }
}
