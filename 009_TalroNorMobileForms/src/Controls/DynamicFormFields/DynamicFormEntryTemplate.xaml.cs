/*
 * Code-behind for a XAML view that is compiled at build time and excluded from coverage; its
 * constructor only loads its markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynamicFormEntryTemplate : ContentView
    {
        public DynamicFormEntryTemplate()
        {
            // Creates the child elements declared in the XAML, so they exist once construction
            // finishes.
            InitializeComponent();
        }
    }
}
