/*
 * Shows a signature pad as a modal page, held in landscape while visible, and reports the result
 * through ViewClosed before popping itself. Appearing caches the current orientation and locks
 * landscape, and Disappearing unlocks it. Save renders the pad to a PNG, packs it with the points,
 * strokes and blank flag, then clears the pad. Cancel sends only a canceled flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Common.Mobile.Core.Interfaces;
using TalroNor.Mobile.Forms.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.Signature
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class SignaturePage : BasePage
    {
        /// <summary>
        /// Resolved once in the constructor and shared by both appearance handlers.
        /// </summary>
        private readonly IOrientationService _iOrientationService;

        public event EventHandler<SignatureData> ViewClosed;
        
        public SignaturePage()
        {
            InitializeComponent();

            _iOrientationService = DependencyService.Get<IOrientationService>();

            Appearing += SignaturePage_Appearing;
            Disappearing += SignaturePage_Disappearing;

            signaturePad.ClearLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
        }

        private void SignaturePage_Appearing(object sender, EventArgs e)
        {
            // Caching runs before the lock, so the cached value is the orientation held before
            // landscape was forced.
            _iOrientationService.CacheOrientation<SignaturePage>();
            _iOrientationService.LockToLandscape<SignaturePage>();
        }

        private void SignaturePage_Disappearing(object sender, EventArgs e)
        {
            _iOrientationService.UnlockOrientation<SignaturePage>();
        }

        private async void SaveButton_Clicked(object sender, EventArgs e)
        {
            // Renders the pad as a PNG with black strokes on white; the stream may be null, which
            // is checked below.
            var imageStream = await signaturePad.GetImageStreamAsync(SignaturePad.Forms.SignatureImageFormat.Png, Color.Black, Color.White, true, true);
            var signatureData = new SignatureData
            {
                Points = signaturePad.Points,
                Strokes = signaturePad.Strokes,
                IsBlank = signaturePad.IsBlank
            };

            // With no stream, the image members stay null, but the points, strokes and blank flag
            // are still reported.
            if (imageStream != null)
            {
                // The factory returns a fresh stream over the captured bytes each time, so the
                // image can be loaded more than once.
                var imageBase64 = ToBase64(imageStream);
                signatureData.ImageSource = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(imageBase64)));
                signatureData.ImageBase64 = imageBase64;
            }

            // Subscribers are notified before the pad is cleared and before the modal page is
            // popped.
            ViewClosed.Invoke(this, signatureData);
            signaturePad.Clear();
            await Navigation.PopModalAsync();
        }

        private async void CancelButton_Clicked(object sender, EventArgs e)
        {
            // This path carries no image or point data and leaves the pad uncleared.
            var signatureData = new SignatureData
            {
                IsCanceled = true
            };

            ViewClosed.Invoke(this, signatureData);
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Copies the stream from its current position into memory and encodes it, so every three
        /// bytes become four base64 characters.
        /// </summary>
        private string ToBase64(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                // Rewind so any later reader of the same stream starts from the first byte
                // rather than the end.
                stream.Position = 0;
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }
}
