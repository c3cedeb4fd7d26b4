/*
 * Code-behind for the unassigned-tours page; it builds the XAML-defined content and adds no logic
 * beyond what BasePage supplies.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuardTourListUnassignedToursPage : BasePage
    {
        public GuardTourListUnassignedToursPage()
        {
            InitializeComponent();
        }
    }
}
