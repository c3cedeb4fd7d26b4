/*
 * A XAML-compiled page, derived from BasePage, whose constructor only builds its declared UI.
 */
using Prirotix.Mobile.Forms;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GuardTourDigitalMediaListPage : BasePage
	{
		public GuardTourDigitalMediaListPage()
		{
			// Builds the compiled XAML; named elements stay null until this call runs.
			InitializeComponent();
		}
	}
}
