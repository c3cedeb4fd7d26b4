using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.ViewModels.TalroNor.Contact;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalroNor.Mobile.Forms.Services.TalroNor;

namespace TalroNor.Mobile.Forms.Pages
{
	[ExcludeFromCodeCoverage]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactFilterListPage
	{
		public ContactFilterListPage()
		{
			// Builds the XAML list; its ItemTapped and ItemSelected handlers must be members of
			// this partial class to compile.
			InitializeComponent();
		}
		protected override bool ShowMenu => true;
	}
}
