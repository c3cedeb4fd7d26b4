/*
 * Code-behind for a XAML-compiled content view whose constructor only loads its markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DynamicFormAutocompleteTemplate : Xamarin.Forms.ContentView
    {
        public DynamicFormAutocompleteTemplate()
        {
            // Builds the controls declared in the paired XAML, so named elements are null before
            // this call.
            InitializeComponent();
        }
    }
}
