/*
 * Code-behind for a XAML page derived from BasePage; its constructor just loads the compiled
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PropertyReadOnlyPage : BasePage
    {
        #region Constructors
        public PropertyReadOnlyPage()
        {
            // XAML-declared elements stay unset until this generated call runs.
            InitializeComponent();
        }
        #endregion
    }
}
