/*
 * Code-behind for a page whose layout is defined in compiled XAML and whose shared behavior comes
 * from BasePage.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalroNor.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
	public partial class VehicleReadOnlyPage : BasePage
	{
        public VehicleReadOnlyPage()
        {
            // Builds the controls declared in the XAML; without this call the page would have no
            // content.
            InitializeComponent ();
        }        
	}
}
