using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms;
using Common.Mobile.Forms.ReportPreview;
using Prirotix.Mobile.Core.ViewModels;
using TELRETIA.Portable.Common;
using TELRETIA.Portable.DTO;
using TalroNor.Mobile.Forms.Pages.Report;
using TELRETIA.Portable.DTO.TalroNorution;
using TalroNor.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class PrintPage : BasePage
    {
        public PrintPage()
        {
            // InitializeComponent builds the compiled XAML layout; named elements stay null until
            // it runs, so keep it first.
            InitializeComponent();
        }
    }
}
