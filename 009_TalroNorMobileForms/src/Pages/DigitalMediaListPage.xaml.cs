/*
 * Code-behind for a XAML-defined page deriving from BasePage, with its XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalMediaListPage : BasePage
    {
        #region Constructors

        public DigitalMediaListPage()
        {
            // Builds the page's elements from its XAML; named elements are null until this runs.
            InitializeComponent();
        }

        #endregion
    }
}
