using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
  [ExcludeFromCodeCoverage]
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CitationFilterListPage : BasePage
  {
    public CitationFilterListPage()
    {
      // Must run first; named XAML controls stay null until it does.
      InitializeComponent();
    }
  }
}
