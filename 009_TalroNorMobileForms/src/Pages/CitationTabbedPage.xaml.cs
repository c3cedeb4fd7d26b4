/*
 * Code-behind for a tabbed page derived from BindableTabbedPage, with its XAML compiled at build
 * time.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.CustomPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class CitationTabbedPage : BindableTabbedPage
    {
        public CitationTabbedPage()
        {
            // Builds the page's tabs and bindings from the compiled XAML markup.
            InitializeComponent();
        }
    }
}
