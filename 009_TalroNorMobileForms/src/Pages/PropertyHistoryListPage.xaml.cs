/*
 * Code-behind for a page whose XAML is compiled at build time and excluded from coverage.
 */
namespace TalroNor.Mobile.Forms.Pages
{
    using Xamarin.Forms.Xaml;
    using System.Diagnostics.CodeAnalysis;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class PropertyHistoryListPage : BasePage
    {
        public PropertyHistoryListPage()
        {
			// Builds the controls declared in the page's XAML markup, without which the page stays
			// empty.
			InitializeComponent();
		}
    }
}
