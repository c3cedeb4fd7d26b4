/*
 * Shows a form field's stored signature as an image and lets the user capture a new one on a modal
 * page. Binding a field model decodes its base64 DataText into the image. A page closed without
 * cancelling writes its base64 back to the model and replaces the image.
 */
using System;
using System.IO;
using TalroNor.Mobile.Forms.Controls.Signature;
using TalroNor.Mobile.Forms.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.DynamicFormFields
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class DynamicFormSignatureTemplate : ContentView
    {
        /// <summary>
        /// Created once and reused for every tap, so ViewClosed is subscribed only once.
        /// </summary>
        private readonly SignaturePage signaturePage;

        public DynamicFormSignatureTemplate()
        {
            InitializeComponent();

            signaturePage = new SignaturePage();
            signaturePage.ViewClosed += SignaturePage_ViewClosed;
            BindingContextChanged += DynamicFormSignatureTemplate_BindingContextChanged;
        }

        private void DynamicFormSignatureTemplate_BindingContextChanged(object sender, EventArgs e)
        {
            var dynamicFormField = BindingContext as DynamicFormFieldModel;

            if (dynamicFormField != null && !string.IsNullOrEmpty(dynamicFormField.DataText))
            {
                var digitalMediaByteArray = Convert.FromBase64String(dynamicFormField.DataText);

                // The factory builds a new stream over the same bytes on each call, so the image
                // can be reloaded.
                signatureImage.Source = ImageSource.FromStream(() =>
                {
                    return new MemoryStream(digitalMediaByteArray);
                });
            }
        }

        private void SignaturePage_ViewClosed(object sender, SignatureData e)
        {
            if (!e.IsCanceled)
            {
                var dynamicFormField = BindingContext as DynamicFormFieldModel;
                if (dynamicFormField != null)
                {
                    dynamicFormField.DataText = e.ImageBase64;
                }
                // The image updates even when the binding context is not a field model and nothing
                // is saved.
                signatureImage.Source = e.ImageSource;
            }
        }

        private void SignatureImage_OnTapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(signaturePage);
        }
    }
}
