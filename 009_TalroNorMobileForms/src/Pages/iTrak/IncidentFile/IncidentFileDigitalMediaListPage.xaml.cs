/*
 * Code-behind for a page that inherits BasePage and only builds its XAML-declared layout, with the
 * XAML compiled at build time and no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileDigitalMediaListPage : BasePage
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public IncidentFileDigitalMediaListPage()
        {
            // Creates the controls declared in XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }

        #endregion
    }
}
