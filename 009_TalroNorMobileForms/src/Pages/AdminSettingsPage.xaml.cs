/*
 * A XAML page with XAML compiled at build time, deriving from BasePage and adding no logic of its
 * own.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Forms.Pages;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class AdminSettingsPage : BasePage
    {
        public AdminSettingsPage()
        {
            // Builds the page's elements from its XAML, so it must run before anything uses them.
            InitializeComponent();
        }
    }
}
