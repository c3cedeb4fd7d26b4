/*
 * Shows a signature image, read-only, by decoding the bound form field's base64 text into an image
 * source each time the view's binding context changes.
 */
using TalroNor.Mobile.Forms.Models;
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynamicFormReadOnlySignatureTemplate : ContentView
    {
        public DynamicFormReadOnlySignatureTemplate()
        {
            InitializeComponent();
            BindingContextChanged += DynamicFormReadOnlySignatureTemplate_BindingContextChanged;
        }

        private void DynamicFormReadOnlySignatureTemplate_BindingContextChanged(object sender, EventArgs e)
        {
            var formField = BindingContext as DynamicFormFieldModel;

            // A non-field context or empty text leaves any previously shown image in place.
            if (formField != null && !string.IsNullOrEmpty(formField.DataText))
            {
                // Text that is not valid base64 throws FormatException here, and nothing catches
                // it.
                var digitalMediaByteArray = Convert.FromBase64String(formField.DataText);

                // The factory makes a fresh stream over the same bytes each time the image loads.
                signatureImage.Source = ImageSource.FromStream(() => new MemoryStream(digitalMediaByteArray));
            }
        }
    }
}
