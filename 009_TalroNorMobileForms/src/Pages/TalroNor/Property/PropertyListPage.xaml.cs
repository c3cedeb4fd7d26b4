/*
 * Code-behind for a XAML page compiled ahead of time and excluded from coverage metrics.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;
namespace TalroNor.Mobile.Forms.Pages.TalroNor.Property
{
	[ExcludeFromCodeCoverage]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PropertyListPage : BasePage {
		/// <summary>
		/// InitializeComponent builds the page from its XAML markup.
		/// </summary>
		public PropertyListPage () => InitializeComponent ();
	}
}
