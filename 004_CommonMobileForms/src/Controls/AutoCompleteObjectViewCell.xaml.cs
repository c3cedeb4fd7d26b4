/*
 * Code-behind for a view cell whose layout comes from compiled XAML; the constructor only loads
 * that layout.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class AutoCompleteObjectViewCell : ViewCell
    {
        public AutoCompleteObjectViewCell()
        {
            InitializeComponent();
        }
    }
}
