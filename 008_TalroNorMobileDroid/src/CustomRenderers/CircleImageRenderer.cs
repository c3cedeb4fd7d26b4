/*
 * Draws the image clipped to a circle centred in the view and outlines it with a white ring. On
 * Android versions before JellyBeanMr2 the view is switched to software rendering when it is first
 * attached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Common.Mobile.Core.Utilities;
using TalroNor.Mobile.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Common.Mobile.Forms.Controls.CircleImage), typeof(TalroNor.Mobile.Droid.CustomRenderers.CircleImageRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
	[ExcludeFromCodeCoverage]
	public class CircleImageRenderer : ImageRenderer
	{
		public CircleImageRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
		{
			base.OnElementChanged(e);

			if (e.OldElement != null) return;
			if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2)
				SetLayerType(LayerType.Software, null);
		}

		protected override bool DrawChild(Canvas canvas, Android.Views.View child, long drawingTime)
		{
			try
			{
				// Radius is half the shorter side minus half the nominal stroke, using integer
				// division; e.g. a 100x80 view gives 40 - 5 = 35.
				var radius = Math.Min(Width, Height) / 2;
				var strokeWidth = 10;
				radius -= strokeWidth / 2;

				var path = new Path();
				path.AddCircle((float)Width / 2, (float)Height / 2, radius, Path.Direction.Ccw);

				// Save and Restore limit the clip to the child draw, so the ring drawn afterwards
				// is not clipped.
				canvas.Save();
				canvas.ClipPath(path);
				var result = base.DrawChild(canvas, child, drawingTime);
				canvas.Restore();

				path = new Path();
				path.AddCircle((float)Width / 2, (float)Height / 2, radius, Path.Direction.Ccw);

				var paint = new Paint
				{
					AntiAlias = true,
					StrokeWidth = 5
				};
				paint.SetStyle(Paint.Style.Stroke);
				paint.Color = Color.White;
				canvas.DrawPath(path, paint);
				paint.Dispose();
				path.Dispose();

				return result;
			}
			catch (Exception ex)
			{
				// If drawing fails, the error is logged and the child is drawn without the
				// circular clip.
				Logger.Log(ex);
				return base.DrawChild(canvas, child, drawingTime);
			}
		}
	}
}
