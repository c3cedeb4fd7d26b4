/*
 * Code-behind for a BasePage-derived Xamarin.Forms page that loads its XAML layout and carries a
 * detail page model.
 */
using TalroNor.Mobile.Forms.PageModels;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
  [ExcludeFromCodeCoverage]
  public partial class GuardTourDetailPage : BasePage
  {
    public GuardTourDetailPage()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Plain auto-property; this class neither assigns nor reads it.
    /// </summary>
    public GuardTourDetailPageModel PageModel { get; set; }
  }
}
