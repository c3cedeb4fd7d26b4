/*
 * Holds what the signature page hands back: the captured image as base64 and as an image source,
 * point and stroke data, and blank or canceled flags.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls.Signature
{
    [ExcludeFromCodeCoverage]
    public class SignatureData
    {
        public string ImageBase64 { get; set; }
        public ImageSource ImageSource { get; set; }
        public IEnumerable<IEnumerable<Point>> Strokes { get; set; }
        public IEnumerable<Point> Points { get; set; }
        public bool IsBlank { get; set; }
        public bool IsCanceled { get; set; }
    }
}
