/*
 * Code-behind for a XAML page compiled at build time, excluded from coverage, adding nothing
 * beyond BasePage.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class DailyLogInfoPage : BasePage
	{
		public DailyLogInfoPage()
		{
			// Builds the page's XAML-defined elements; named controls are usable only after this
			// runs.
			InitializeComponent();
		}
	}
}
