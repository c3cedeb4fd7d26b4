/*
 * Code-behind for a tabbed page whose content is defined in XAML compiled at build time.
 */
using TalroNor.Mobile.Forms.CustomPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CaseReportTabbedPage : BindableTabbedPage
	{
		public CaseReportTabbedPage ()
		{
			// Loads the compiled XAML; controls named in the markup stay null until this runs.
			InitializeComponent ();
		}
	}
}
