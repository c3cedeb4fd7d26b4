using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages
{
	[ExcludeFromCodeCoverage]
	public partial class CitationFilterListPage : BasePage
	{
		/// <summary>
		/// Layout and bindings live in the XAML; the view model supplies commands and state.
		/// </summary>
		public CitationFilterListPage()
		{
			InitializeComponent();
		}
	}
}
