/*
 * Code-behind with no logic of its own; the view's content comes entirely from its paired XAML,
 * which is compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DynamicFormReadOnlyLabelTemplate : ContentView
    {
        #region Default Constructor

        public DynamicFormReadOnlyLabelTemplate()
        {
            // Builds the view tree from the XAML, so it must run before any named child element is
            // used.
            InitializeComponent();
        }

        #endregion
    }
}
