/*
 * Code-behind for a Xamarin.Forms cell whose layout comes from compiled XAML; it has no logic of
 * its own.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace TalroNor.Mobile.Forms.Pages.Vehicle
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class VehicleSearchResultViewCell : ViewCell
    {
        public VehicleSearchResultViewCell()
        {
            // Builds the XAML-declared view tree; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
