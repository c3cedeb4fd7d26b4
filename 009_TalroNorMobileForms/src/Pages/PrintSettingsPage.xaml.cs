/*
 * Code-behind for a XAML-compiled page derived from BasePage; its constructor just builds the UI
 * declared in markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Common.Mobile.Forms.Behaviors;
using Common.Mobile.Forms.Controls;


namespace TalroNor.Mobile.Forms.Pages
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class PrintSettingsPage : BasePage
    {
        public PrintSettingsPage()
        {
            // Creates the XAML-declared controls, so named elements are null until this runs.
            InitializeComponent();
        }
    }
}
