/*
 * Code-behind for a XAML page that builds its declared layout at construction; the attribute
 * compiles the XAML at build time.
 */
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NarrativeDetailPage : BasePage
    {
        public NarrativeDetailPage()
        {
            // Builds the page's XAML-declared elements, which must exist before any code touches
            // them.
            InitializeComponent ();
        }
    }
}
