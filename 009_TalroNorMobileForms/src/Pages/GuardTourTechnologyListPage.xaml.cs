/*
 * Code-behind for a XAML page deriving from BasePage, with no logic beyond loading its markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class GuardTourTechnologyListPage : BasePage
    {
        public GuardTourTechnologyListPage()
        {
            // Creates the controls declared in the page's compiled XAML.
            InitializeComponent();
        }
    }
}
