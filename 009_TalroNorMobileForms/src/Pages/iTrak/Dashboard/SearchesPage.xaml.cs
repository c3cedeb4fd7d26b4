/*
 * Code-behind for a XAML-compiled page derived from BasePage and excluded from coverage; its
 * constructor just loads the markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.Dashboard
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class SearchesPage : BasePage
	{
		public SearchesPage ()
		{
			// Builds the controls declared in the XAML; named elements stay null until this call
			// runs.
			InitializeComponent ();
		}
	}
}
