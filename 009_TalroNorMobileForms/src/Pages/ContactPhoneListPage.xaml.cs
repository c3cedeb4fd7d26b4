/*
 * Code-behind for a BasePage-derived page that only loads its compiled XAML layout.
 */
using TalroNor.Mobile.Forms.Pages;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactPhoneListPage : BasePage
	{
		public ContactPhoneListPage()
		{
			// Named XAML elements are null until this call builds them.
			InitializeComponent();
		}
	}
}
