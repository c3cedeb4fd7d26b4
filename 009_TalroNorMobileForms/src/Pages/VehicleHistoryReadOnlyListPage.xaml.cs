/*
 * Page whose layout comes from build-time compiled XAML, loaded by InitializeComponent in its
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VehicleHistoryReadOnlyListPage : BasePage
	{
		public VehicleHistoryReadOnlyListPage()
		{
			InitializeComponent();
		}
	}
}
