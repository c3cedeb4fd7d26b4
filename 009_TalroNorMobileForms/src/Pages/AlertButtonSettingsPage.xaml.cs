/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time and loaded on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public partial class AlertButtonSettingsPage
	{
		public AlertButtonSettingsPage()
		{
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
	}
}
