/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from XAML compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.Contact
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	[ExcludeFromCodeCoverage]
	public partial class ContactSearchResultViewCell : ViewCell
	{
		public ContactSearchResultViewCell()
		{
			// Builds this cell's views from its XAML markup.
			InitializeComponent();
		}
	}
}
