/*
 * Xamarin.Forms page code-behind that builds its XAML layout and holds a checkpoint page model.
 */
using TalroNor.Mobile.Forms.PageModels;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
  [ExcludeFromCodeCoverage]
  public partial class GuardTourCheckpointPage : BasePage
  {
    public GuardTourCheckpointPage()
    {
      // Builds the controls declared in the paired XAML file.
      InitializeComponent();
    }

    public GuardTourCheckpointPageModel PageModel { get; set; }
  }
}
