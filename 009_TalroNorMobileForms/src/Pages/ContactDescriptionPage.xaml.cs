/*
 * Code-behind for a compiled-XAML page derived from BasePage, excluded from coverage, with no
 * logic beyond building its markup.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class ContactDescriptionPage : BasePage
    {
        public ContactDescriptionPage()
        {
            // Builds the XAML-declared controls, so named elements are null until this runs.
            InitializeComponent();
        }
    }
}
