/*
 * Code-behind for a compiled XAML page based on BasePage whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class DailyLogDigitalMediaListPage : BasePage
	{
		public DailyLogDigitalMediaListPage ()
		{
			// Builds the controls declared in the XAML file.
			InitializeComponent ();
		}
	}
}
