using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	[ExcludeFromCodeCoverage]
	public partial class CitationDetailPage : BasePage
	{
		public CitationDetailPage()
		{
			// Builds the compiled XAML layout; named elements stay null until it runs.
			InitializeComponent();
		}
	}
}
