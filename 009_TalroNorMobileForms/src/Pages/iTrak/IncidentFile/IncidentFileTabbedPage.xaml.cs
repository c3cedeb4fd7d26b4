/*
 * Code-behind for a tabbed page whose content is defined in XAML, compiled at build time rather
 * than parsed at runtime.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.CustomPages;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileTabbedPage : BindableTabbedPage
    {
        public IncidentFileTabbedPage()
        {   
            // Builds the page from its compiled XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }

    }
}
