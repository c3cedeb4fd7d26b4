/*
 * Code-behind for a compiled XAML page on BasePage that only loads its markup.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prirotix.Mobile.Forms;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class DocManNotePage : BasePage
	{
		public DocManNotePage()
		{
			// Creates the controls declared in this page's XAML markup.
			InitializeComponent();
		}
	}
}
