/*
 * Code-behind whose only behavior is loading its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DynamicFormRadioButtonTemplate : ContentView
	{
		public DynamicFormRadioButtonTemplate()
		{
			// Builds the XAML-declared child views; without this call the view stays empty.
			InitializeComponent ();
		}
	}
}
