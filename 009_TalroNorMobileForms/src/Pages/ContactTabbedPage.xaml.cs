/*
 * Tabbed page whose tabs and layout come from its paired XAML, compiled at build time.
 */
using TalroNor.Mobile.Forms.CustomPages;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactTabbedPage : BindableTabbedPage
    {
        public ContactTabbedPage()
        {
            // Builds the XAML-declared content; must run before any child element is used.
            InitializeComponent();
        }
    }
}
