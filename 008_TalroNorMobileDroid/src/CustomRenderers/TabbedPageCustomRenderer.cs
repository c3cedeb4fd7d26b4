/*
 * Renders Xamarin.Forms TabbedPage on Android; once the tab strip is laid out, it switches to
 * fixed mode at full width if its tabs need less than the screen width.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using TalroNor.Mobile.Droid.CustomRenderers;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.TabbedPage), typeof(TalroNor.Mobile.Droid.CustomRenderers.TabbedPageCustomRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
	[ExcludeFromCodeCoverage]
	public class TabbedPageCustomRenderer : TabbedPageRenderer
	{
		public TabbedPageCustomRenderer(Context context) : base(context)
		{ }

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<TabbedPage> e)
		{
			base.OnElementChanged(e);
			// Set fixed mode when the device is big enough
			if (e.NewElement != null)
			{
				var tabs = FindViewById<Google.Android.Material.Tabs.TabLayout>(Resource.Id.sliding_tabs);
				// Posting defers the work until the tab layout has run its pending layout; the
				// cast below needs Context to be an Activity.
				tabs.Post(new Action(() =>
				{
					DisplayMetrics displayMetrics = new DisplayMetrics();
					((Android.App.Activity)Context).WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

					int width = displayMetrics.WidthPixels;
					// Unspecified specs measure the width the tabs want with no limit: a
					// 1080-pixel screen with 720-pixel tabs switches to fixed mode, while
					// 1400-pixel tabs keep the current mode.
					tabs.Measure(Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

					int measuredWidth = tabs.MeasuredWidth;

					// if tabs does not use all the screen, then switch to fixed tab mode
					if (width > measuredWidth)
					{
						tabs.TabMode = Google.Android.Material.Tabs.TabLayout.ModeFixed;
						tabs.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
					}
				}));
			}
		}
	}
}
