/*
 * Code-behind for a XAML page derived from BasePage, with its markup compiled ahead of time.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ViolationDetailPage : BasePage
    {
        public ViolationDetailPage()
        {
            // Builds the controls declared in the XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
