/*
 * Renders Xamarin.Forms ListView on Android and, for an ExtendedListView whose HighlightSelected
 * is false, removes the native row highlight.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Droid.CustomRenderers;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ListView), typeof(TalroNor.Mobile.Droid.CustomRenderers.ListViewRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
	[ExcludeFromCodeCoverage]
	public class ListViewRenderer : Xamarin.Forms.Platform.Android.ListViewRenderer
	{
		public ListViewRenderer(Context context) : base(context)
		{ }

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
		{
			base.OnElementChanged(e);

			// A transparent selector hides the pressed and selected row colour; other list views
			// keep the platform default.
			if (Element is ExtendedListView listView && !listView.HighlightSelected)
			{
				Control.Selector = new ColorDrawable(Android.Graphics.Color.Transparent);
			}
		}
	}
}
