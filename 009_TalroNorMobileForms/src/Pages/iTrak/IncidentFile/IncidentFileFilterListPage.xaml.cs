/*
 * Code-behind for a XAML page built on BasePage, whose XAML is compiled at build time and whose
 * constructor only loads it.
 */
using Prirotix.Mobile.Core;
using Prirotix.Mobile.Forms;
using TELRETIA.Mobile.Core;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileFilterListPage : BasePage
    {
        public IncidentFileFilterListPage()
        {
            // Elements named in the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
