/*
 * Code-behind for a compiled XAML page built on BasePage, adding nothing beyond loading its
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocManDocumentPage : BasePage
    {
        public DocManDocumentPage()
        {
            // Builds the page's content from its XAML.
            InitializeComponent();
        }
    }
}
