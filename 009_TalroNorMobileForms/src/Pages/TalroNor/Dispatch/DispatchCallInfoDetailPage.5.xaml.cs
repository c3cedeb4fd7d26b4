using TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch;

using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Forms.Helpers;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch
{
	[XamlCompilation(XamlCompilationOptions.Compile), ExcludeFromCodeCoverage]
	public partial class DispatchCallInfoDetailPage : BasePage
	{
		/// <summary>
		/// All behaviour lives in the XAML; row buttons reach page-model commands through ancestor
		/// bindings, not the unit item.
		/// </summary>
		public DispatchCallInfoDetailPage()
		{
			// Builds the unit list from XAML; nothing bound exists before this runs.
			InitializeComponent();
		}
	}
}
