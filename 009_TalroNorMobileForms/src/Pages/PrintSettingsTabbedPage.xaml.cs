/*
 * Code-behind that builds a tabbed page from compiled XAML, using a bindable tabbed page base.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public partial class PrintSettingsTabbedPage : CustomPages.BindableTabbedPage
	{
		public PrintSettingsTabbedPage ()
        {
            // Creates the tabs declared in XAML; they stay unset until this runs.
            InitializeComponent();
        }
    }
}
