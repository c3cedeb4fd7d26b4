/*
 * Code-behind for a compiled XAML page derived from BasePage; its constructor only builds the
 * markup-defined content.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DigitalMediaDetailPage : BasePage
    {
        public DigitalMediaDetailPage()
        {
            // Builds the elements declared in XAML, so any code that uses them must come after
            // this call.
            InitializeComponent();
        }
    }
}
