using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Common.Mobile.Forms.Models
{
    /// <summary>
    /// A map pin drawn from its own bitmap; ObjectType tells what it marks (the renderer redraws
    /// the marker when Bitmap changes).
    /// </summary>
    public class ExtendedPin : Pin
    {
        public static readonly BindableProperty BitmapProperty =
            BindableProperty.Create(nameof(Bitmap), typeof(SKBitmap), typeof(ExtendedPin), null);

        public SKBitmap Bitmap => (SKBitmap)GetValue(BitmapProperty);

        public string ObjectType { get; set; }

        public void SetBitmap(SKBitmap bitmap)
        {
            SetValue(BitmapProperty, bitmap);
        }
    }
}
