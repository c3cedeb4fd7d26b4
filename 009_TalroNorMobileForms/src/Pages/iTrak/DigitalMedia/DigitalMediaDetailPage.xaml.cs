/*
 * Code-behind for a XAML page that derives from BasePage, is compiled at build time, and is
 * excluded from code coverage.
 */
using Common.Mobile.Forms.Behaviors;
using Common.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.Controls;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DigitalMedia
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalMediaDetailPage : BasePage
    {
        /// <summary>
        /// InitializeComponent is generated from the paired XAML file; skipping it would leave the
        /// page without its declared controls.
        /// </summary>
        public DigitalMediaDetailPage() => InitializeComponent();
    }
}
