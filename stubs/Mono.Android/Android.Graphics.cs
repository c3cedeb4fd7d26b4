// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables namespaces: colours,
// paints, paths and drawables. Headless: a canvas draws nowhere; a colour is its ARGB value.
using System;
using System.Globalization;
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;

        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color((alpha & 0xFF) << 24 | (red & 0xFF) << 16 | (green & 0xFF) << 8 | (blue & 0xFF));
        }

        /// <summary>
        /// Reads "#RRGGBB" or "#AARRGGBB"; anything else is an IllegalArgumentException, as on Android.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Color names such as "red" are rejected here, though Android's parseColor accepts
            // them, and a null string gives IllegalArgumentException here.
            if (colorString != null && colorString.StartsWith("#")
                && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
            }

            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public int ToArgb() => _argb;

        public static implicit operator int(Color color) => color._argb;
    }

    [Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
    public sealed partial class Bitmap : Java.Lang.Object
    {
        public Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    [Register("android/graphics/Canvas", DoNotGenerateAcw = true)]
    public partial class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Always gives 1 here, however many saves are open; Android's value follows the save
        /// depth.
        /// </summary>
        public int Save() => 1;

        public void Restore()
        {
        }

        /// <summary>
        /// Always true here; Android gives false when the clip becomes empty.
        /// </summary>
        public bool ClipPath(Path path) => true;

        public void DrawPath(Path path, Paint paint)
        {
        }
    }

    [Register("android/graphics/Paint", DoNotGenerateAcw = true)]
    public partial class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public bool AntiAlias { get; set; }

        public float StrokeWidth { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// Null until SetStyle is called, and Color starts transparent, while a new Android paint
        /// starts with Fill and opaque black.
        /// </summary>
        public Style PaintStyle { get; private set; }

        public void SetStyle(Style style) => PaintStyle = style;

        [Register("android/graphics/Paint$Style", DoNotGenerateAcw = true)]
        public sealed partial class Style : Java.Lang.Object
        {
            private Style()
            {
            }

            public static Style Fill { get; } = new Style();

            public static Style Stroke { get; } = new Style();
        }
    }

    [Register("android/graphics/Path", DoNotGenerateAcw = true)]
    public partial class Path : Java.Lang.Object
    {
        public Path()
        {
        }

        public void AddCircle(float x, float y, float radius, Direction dir)
        {
        }

        [Register("android/graphics/Path$Direction", DoNotGenerateAcw = true)]
        public sealed partial class Direction : Java.Lang.Object
        {
            private Direction()
            {
            }

            public static Direction Ccw { get; } = new Direction();

            public static Direction Cw { get; } = new Direction();
        }
    }

    [Register("android/graphics/PorterDuff", DoNotGenerateAcw = true)]
    public partial class PorterDuff : Java.Lang.Object
    {
        [Register("android/graphics/PorterDuff$Mode", DoNotGenerateAcw = true)]
        public sealed partial class Mode : Java.Lang.Object
        {
            private Mode()
            {
            }

            public static Mode SrcIn { get; } = new Mode();
        }
    }

    [Register("android/graphics/BlendMode", DoNotGenerateAcw = true)]
    public sealed partial class BlendMode : Java.Lang.Object
    {
        private BlendMode()
        {
        }

        public static BlendMode SrcIn { get; } = new BlendMode();
    }

    [Register("android/graphics/ColorFilter", DoNotGenerateAcw = true)]
    public partial class ColorFilter : Java.Lang.Object
    {
    }

    [Register("android/graphics/BlendModeColorFilter", DoNotGenerateAcw = true)]
    public sealed partial class BlendModeColorFilter : ColorFilter
    {
        public BlendModeColorFilter(Color color, BlendMode mode)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    [Register("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
    public abstract partial class Drawable : Java.Lang.Object
    {
        public ColorFilter ColorFilter { get; private set; }

        /// <summary>
        /// Ignores both arguments and leaves ColorFilter as it was; Android sets a new filter built
        /// from them.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
    }

    [Register("android/graphics/drawable/ColorDrawable", DoNotGenerateAcw = true)]
    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
