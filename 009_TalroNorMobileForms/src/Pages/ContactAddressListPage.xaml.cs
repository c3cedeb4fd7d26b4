/*
 * Page on BasePage whose layout comes entirely from its XAML, compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class ContactAddressListPage : BasePage
	{
		public ContactAddressListPage ()
		{
			// Builds the XAML-declared controls; named elements are null until this runs.
			InitializeComponent();
		}
	}
}
