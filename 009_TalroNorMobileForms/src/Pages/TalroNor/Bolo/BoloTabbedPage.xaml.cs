/*
 * Code-behind for a tabbed page whose XAML is compiled at build time; its constructor only loads
 * that markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Bolo
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoloTabbedPage : CustomPages.BindableTabbedPage
    {
        public BoloTabbedPage()
        {
            // Creates the elements declared in the paired XAML; without this call none of them
            // would exist.
            this.InitializeComponent();
        }
    }
}
