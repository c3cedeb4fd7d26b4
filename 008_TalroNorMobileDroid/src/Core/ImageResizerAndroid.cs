using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Interfaces;
using SkiaSharp;

namespace TalroNor.Mobile.Droid.Core
{
    /// <summary>
    /// Scales an image to fit within the given width and height, keeping its aspect ratio, and gives it
    /// back as JPEG. An image already within the bounds is only re-encoded.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ImageResizerAndroid : IImageResizer
    {
        private const int JpegQuality = 90;

        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            using (var original = SKBitmap.Decode(imageData))
            {
                var scale = Math.Min(1f, Math.Min(width / original.Width, height / original.Height));
                var info = new SKImageInfo(Math.Max(1, (int)(original.Width * scale)), Math.Max(1, (int)(original.Height * scale)));
                using (var resized = original.Resize(info, SKFilterQuality.High))
                using (var image = SKImage.FromBitmap(resized))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, JpegQuality))
                {
                    return data.ToArray();
                }
            }
        }
    }
}
