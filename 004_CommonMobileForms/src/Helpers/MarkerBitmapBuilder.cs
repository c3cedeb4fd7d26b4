using System;
using System.IO;
using SkiaSharp;

namespace Common.Mobile.Forms.Helpers
{
    /// <summary>
    /// Draws a map marker: a rounded label in the background colour, with an optional icon before
    /// the text.
    /// </summary>
    public class MarkerBitmapBuilder
    {
        private const float TextSize = 32f;
        private const float Padding = 12f;

        /// <summary>
        /// Loads an icon by file name; by default from the app's files, null when it is not there.
        /// </summary>
        public static Func<string, SKBitmap> IconLoader { get; set; } = name => File.Exists(name) ? SKBitmap.Decode(name) : null;

        private string _text = string.Empty;
        private SKColor _textColor = SKColors.Black;
        private SKColor _backgroundColor = SKColors.White;
        private string _iconFilename;

        public MarkerBitmapBuilder WithText(string text, SKColor textColor)
        {
            _text = text ?? string.Empty;
            _textColor = textColor;
            return this;
        }

        /// <summary>
        /// A hex colour such as "#FFFFFF" (or with alpha, "#FF336699").
        /// </summary>
        public MarkerBitmapBuilder WithBackgroundColor(string hexColor)
        {
            _backgroundColor = SKColor.Parse(hexColor);
            return this;
        }

        public MarkerBitmapBuilder WithIcon(string iconFilename)
        {
            _iconFilename = iconFilename;
            return this;
        }

        public SKBitmap Build()
        {
            using (var textPaint = new SKPaint { Color = _textColor, TextSize = TextSize, IsAntialias = true })
            using (var backgroundPaint = new SKPaint { Color = _backgroundColor, IsAntialias = true, Style = SKPaintStyle.Fill })
            using (var icon = string.IsNullOrEmpty(_iconFilename) ? null : IconLoader(_iconFilename))
            {
                var textBounds = new SKRect();
                textPaint.MeasureText(_text, ref textBounds);

                var iconSize = icon == null ? 0f : TextSize;
                var iconGap = icon == null ? 0f : Padding / 2;
                var width = (int)Math.Ceiling(Padding + iconSize + iconGap + textPaint.MeasureText(_text) + Padding);
                var height = (int)Math.Ceiling(Padding + Math.Max(iconSize, TextSize) + Padding);

                var bitmap = new SKBitmap(width, height);
                using (var canvas = new SKCanvas(bitmap))
                {
                    canvas.Clear(SKColors.Transparent);
                    canvas.DrawRoundRect(new SKRoundRect(new SKRect(0, 0, width, height), height / 4f), backgroundPaint);

                    if (icon != null)
                    {
                        canvas.DrawBitmap(icon, new SKRect(Padding, Padding, Padding + iconSize, Padding + iconSize));
                    }

                    // The text sits on the vertical middle of the label.
                    var baseline = height / 2f - textBounds.MidY;
                    canvas.DrawText(_text, Padding + iconSize + iconGap, baseline, textPaint);
                }

                return bitmap;
            }
        }
    }
}
