/*
 * Code-behind for a Xamarin.Forms page built on BasePage, excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Property
{
    [ExcludeFromCodeCoverage]
    public partial class SearchResultListPage : BasePage
    {
        public SearchResultListPage()
        {
            // Builds the controls declared in this page's XAML markup.
            InitializeComponent();
        }
    }
}
