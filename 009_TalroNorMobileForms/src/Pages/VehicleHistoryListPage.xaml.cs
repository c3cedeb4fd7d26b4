/*
 * Code-behind for a compiled-XAML page derived from BasePage; its layout comes entirely from the
 * paired markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics.CodeAnalysis;
using TELRETIA.Portable.Common;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile), ExcludeFromCodeCoverage]
    public partial class VehicleHistoryListPage : BasePage
    {
        public VehicleHistoryListPage()
        {
            // Builds the controls declared in the XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}
