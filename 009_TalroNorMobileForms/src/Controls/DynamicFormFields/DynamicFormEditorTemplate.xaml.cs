/*
 * ContentView code-behind with no logic of its own; its content comes entirely from compiled XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DynamicFormEditorTemplate : Xamarin.Forms.ContentView
    {
        public DynamicFormEditorTemplate()
        {
            // Builds the XAML-declared view tree; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
