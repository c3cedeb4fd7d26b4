/*
 * Code-behind for a compiled XAML page deriving from BasePage; the constructor only loads its
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileChecklistPage : BasePage
    {
        public IncidentFileChecklistPage()
        {
            // Builds the controls declared in the page's XAML, so named elements stay null until
            // this call returns.
            InitializeComponent();
        }
    }
}
