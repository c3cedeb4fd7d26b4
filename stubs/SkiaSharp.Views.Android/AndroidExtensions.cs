// Stand-in for SkiaSharp.Views.Android's AndroidExtensions: only ToBitmap, which 008 calls. The
// Android bitmap stand-in holds no pixels, so the copy keeps the size.
using Android.Graphics;

namespace SkiaSharp.Views.Android
{
    public static class AndroidExtensions
    {
        public static Bitmap ToBitmap(this SKBitmap skiaBitmap)
        {
            return new Bitmap(skiaBitmap.Width, skiaBitmap.Height);
        }
    }
}
