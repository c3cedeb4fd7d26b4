/*
 * Code-behind for a XAML page whose markup is compiled at build time and excluded from coverage.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncidentTypeListPage
    {
        public IncidentTypeListPage()
        {
            // Builds the page's XAML-defined elements; they don't exist until this runs.
            InitializeComponent();
        }
    }
}
