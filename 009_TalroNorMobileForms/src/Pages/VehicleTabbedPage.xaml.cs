/*
 * Code-behind for a tabbed page whose tabs and layout come from XAML compiled at build time.
 */
using TalroNor.Mobile.Forms.CustomPages;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class VehicleTabbedPage : BindableTabbedPage
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined content, so it must run during construction.
        /// </summary>
        public VehicleTabbedPage() => InitializeComponent();
    }
}
