/*
 * Code-behind for a XAML page derived from BasePage, with its markup compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ViolationListPage : BasePage
    {
        public ViolationListPage()
        {
            // Builds the page from its XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
