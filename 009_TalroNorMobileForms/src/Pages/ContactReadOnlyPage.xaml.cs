/*
 * Code-behind for an ahead-of-time compiled XAML page that adds nothing beyond building its
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class ContactReadOnlyPage : BasePage
	{
		public ContactReadOnlyPage()
		{
			// Builds the controls declared in XAML, which stay unset until this call runs.
			InitializeComponent();
		}
	}
}
