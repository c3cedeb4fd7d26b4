/*
 * Builds a Xamarin.Forms page from its XAML, compiled ahead of time, and leaves it out of
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentTypeDetailPage : BasePage
    {
        public IncidentTypeDetailPage()
        {
            // Loads the XAML layout and assigns the elements it names.
            InitializeComponent();
        }
    }
}
