// Stand-in for the SignaturePad.Forms package, which is not served: only what 009 calls, written
// from those calls. The pen strokes come from the device's touch screen; headless there is none,
// so the strokes are those a test's or a driver's own call sets, and the image of them is drawn
// here (SkiaSharp) the way the pad saves a signature.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat
    {
        Png,
        Jpeg
    }

    /// <summary>
    /// A white pad the signer draws on, with a label to clear it.
    /// </summary>
    public class SignaturePadView : ContentView
    {
        public static readonly BindableProperty StrokeColorProperty =
            BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Black);

        public static readonly BindableProperty StrokeWidthProperty =
            BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(SignaturePadView), 2f);

        public static readonly BindableProperty ClearTextColorProperty =
            BindableProperty.Create(nameof(ClearTextColor), typeof(Color), typeof(SignaturePadView), Color.Gray,
                propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).ClearLabel.TextColor = (Color)newValue);

        private IList<IList<Point>> _strokes = new List<IList<Point>>();

        public SignaturePadView()
        {
            ClearLabel = new Label { Text = "Clear", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            ClearLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Clear) });
            Content = new Grid { Children = { ClearLabel } };
        }

        public Color StrokeColor
        {
            get => (Color)GetValue(StrokeColorProperty);
            set => SetValue(StrokeColorProperty, value);
        }

        public float StrokeWidth
        {
            get => (float)GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        public Color ClearTextColor
        {
            get => (Color)GetValue(ClearTextColorProperty);
            set => SetValue(ClearTextColorProperty, value);
        }

        public Label ClearLabel { get; }

        /// <summary>
        /// The pen strokes drawn, each a line through its points.
        /// </summary>
        public IEnumerable<IEnumerable<Point>> Strokes
        {
            get => _strokes.Select(s => s.AsEnumerable()).ToList();
            set => _strokes = (value ?? Enumerable.Empty<IEnumerable<Point>>()).Select(s => (IList<Point>)s.ToList()).ToList();
        }

        /// <summary>
        /// Every point drawn, stroke after stroke.
        /// </summary>
        public IEnumerable<Point> Points => _strokes.SelectMany(s => s).ToList();

        public bool IsBlank => !_strokes.Any(s => s.Count > 0);

        public void Clear()
        {
            _strokes = new List<IList<Point>>();
        }

        /// <summary>
        /// The signature as an image; null when nothing was drawn. Cropped to the strokes (with
        /// room for the pen) when asked; the strokes keep their shape either way.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, Color strokeColor, Color fillColor, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            if (IsBlank)
                return Task.FromResult<Stream>(null);

            var points = Points.ToList();
            var margin = StrokeWidth;
            var left = shouldCrop ? points.Min(p => p.X) - margin : 0;
            var top = shouldCrop ? points.Min(p => p.Y) - margin : 0;
            var width = (int)System.Math.Ceiling(shouldCrop ? points.Max(p => p.X) + margin - left : System.Math.Max(Width, points.Max(p => p.X) + margin));
            var height = (int)System.Math.Ceiling(shouldCrop ? points.Max(p => p.Y) + margin - top : System.Math.Max(Height, points.Max(p => p.Y) + margin));

            using (var bitmap = new SKBitmap(System.Math.Max(width, 1), System.Math.Max(height, 1)))
            using (var canvas = new SKCanvas(bitmap))
            using (var paint = new SKPaint { Color = ToSkia(strokeColor), StrokeWidth = StrokeWidth, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round })
            {
                canvas.Clear(ToSkia(fillColor));
                foreach (var stroke in _strokes.Where(s => s.Count > 0))
                {
                    using (var path = new SKPath())
                    {
                        path.MoveTo((float)(stroke[0].X - left), (float)(stroke[0].Y - top));
                        foreach (var point in stroke.Skip(1))
                            path.LineTo((float)(point.X - left), (float)(point.Y - top));
                        if (stroke.Count == 1)
                            path.LineTo((float)(stroke[0].X - left), (float)(stroke[0].Y - top));
                        canvas.DrawPath(path, paint);
                    }
                }

                var data = bitmap.Encode(format == SignatureImageFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, 100);
                return Task.FromResult<Stream>(new MemoryStream(data.ToArray()));
            }
        }

        private static SKColor ToSkia(Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
