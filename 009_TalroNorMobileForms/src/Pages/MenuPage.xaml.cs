/*
 * A BasePage whose content comes only from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class MenuPage : BasePage
    {
        public MenuPage()
        {
            // Builds the elements declared in XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
