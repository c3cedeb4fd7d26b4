/*
 * Shows vehicle details and marks the permit number field's label as active whenever that field's
 * binding context changes.
 */
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class VehicleDetailPage : BasePage
    {
        public VehicleDetailPage()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent so that fdfPermitNo is already set; the handler
            // then runs on each later binding context change.
            fdfPermitNo.BindingContextChanged += FdfPermitNo_BindingContextChanged;
        }

        /// <summary>
        /// add (Active) to the PermitNo label
        /// </summary>
        void FdfPermitNo_BindingContextChanged(object sender, System.EventArgs e)
        {
            var label = FieldDefView.GetFieldLabel(fdfPermitNo);
            // An empty label falls back to the field's DefaultText, so the suffix never appears
            // alone.
            if (string.IsNullOrEmpty(label.Text))
            {
                label.Text = fdfPermitNo.DefaultText + " (Active)";
            }
            else
            {
                label.Text += " (Active)";
            }
        }


    }
}
