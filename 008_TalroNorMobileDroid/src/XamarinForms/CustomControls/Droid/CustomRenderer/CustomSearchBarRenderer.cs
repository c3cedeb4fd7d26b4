/*
 * Tints the native Android search bar's magnifier icon and search-plate background light grey
 * after each layout. Both views are found through framework resource ids. Nothing is done until
 * the native control and the context resources exist, and any view that is not found is left as it
 * is.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using XamarinForms.CustomControls.CustomRenderer;
using XamarinForms.CustomControls.Droid.CustomRenderer;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(XamarinForms.CustomControls.CustomRenderer.CustomSearchBar), typeof(CustomSearchBarRenderer))]

namespace XamarinForms.CustomControls.Droid.CustomRenderer
{
    [ExcludeFromCodeCoverage]
    public class CustomSearchBarRenderer : SearchBarRenderer
    {
        public CustomSearchBarRenderer(Context context)
            : base(context)
        {

        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            if (Control == null || Context?.Resources == null)
            {
                return;
            }

            const string searchIconResourceName = "android:id/search_mag_icon";
            int searchIconResourceId = Context.Resources.GetIdentifier(searchIconResourceName, null, null);
            // GetIdentifier returns 0 for an unknown name. The type pattern then fails if no
            // ImageView is found, and the tint is skipped.
            if (Control.FindViewById(searchIconResourceId) is ImageView mMagIcon)
            {
                mMagIcon.SetColorFilter(Color.LightGray);
            }

            const string searchPlateResourceName = "android:id/search_plate";
            int searchPlateResourceId = Context.Resources.GetIdentifier(searchPlateResourceName, null, null);
            var mSearchPlate = Control.FindViewById(searchPlateResourceId);
            // Up to Android P, the PorterDuff overload is used. From Android Q on,
            // BlendModeColorFilter is used, since it only exists from that version.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.P)
            {
                mSearchPlate?.Background?.SetColorFilter(Color.LightGray, PorterDuff.Mode.SrcIn);
            }
            else if (mSearchPlate != null)
            {
                mSearchPlate.Background?.SetColorFilter(new BlendModeColorFilter(Color.LightGray, BlendMode.SrcIn));
            }
        }
    }
}
