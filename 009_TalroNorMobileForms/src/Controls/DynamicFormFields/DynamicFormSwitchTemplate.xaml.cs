/*
 * Code-behind for a content view whose layout is defined in compiled XAML; it only loads that
 * markup and is excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// ReSharper disable PossibleNullReferenceException
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossiblyMistakenUseOfParamsMethod

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DynamicFormSwitchTemplate : ContentView
    {
        public DynamicFormSwitchTemplate()
        {
            // Builds the child elements declared in the XAML; without this call the view would
            // have no content.
            InitializeComponent();
        }
    }
}
