/*
 * Makes Forms Editor controls scroll their own text vertically inside the native EditText, with an
 * inset scrollbar. A touch listener keeps parent containers from taking over the scroll gesture.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Text.Method;
using Android.Views;
using TalroNor.Mobile.Droid.CustomRenderers;
using TalroNor.Mobile.Droid.Listeners;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Editor), typeof(TalroNor.Mobile.Droid.CustomRenderers.EditorCustomRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class EditorCustomRenderer : EditorRenderer
    {
        public EditorCustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Configured only on first attachment; a renderer reused for a new element keeps its
            // earlier setup.
            if (e.OldElement == null)
            {
                var editText = Control;
                editText.OverScrollMode = OverScrollMode.Always;
                editText.ScrollBarStyle = ScrollbarStyles.InsideInset;
                editText.SetOnTouchListener(new DroidTouchListener());
                Control.VerticalScrollBarEnabled = true;
                // Scrolling movement lets the text scroll inside a view of fixed height.
                Control.MovementMethod = ScrollingMovementMethod.Instance;
                Control.ScrollBarStyle = ScrollbarStyles.InsideInset;

                // Scrollbars are initialised from an empty styled-attribute set, and the array is
                // recycled straight after use.
                var attributeArray = Control.Context.Theme.ObtainStyledAttributes(new int[] { });
                InitializeScrollbars(attributeArray);
                attributeArray.Recycle();
            }
        }
    }
}
