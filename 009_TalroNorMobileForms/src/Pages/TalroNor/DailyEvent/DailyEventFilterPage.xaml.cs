/*
 * Code-behind for a XAML-compiled page that adds only a constructor loading its markup onto the
 * BasePage base class.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Common.Mobile.Forms.Behaviors;

using TalroNor.Mobile.Forms.Controls;

using Common.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.DailyEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class DailyEventFilterPage : BasePage
    {
        public DailyEventFilterPage()
        {
            // Builds the element tree from the markup; named elements stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
