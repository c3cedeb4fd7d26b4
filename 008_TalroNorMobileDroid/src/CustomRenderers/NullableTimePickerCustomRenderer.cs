/*
 * Renders NullableTimePicker controls natively and blanks the displayed text while the control's
 * IsNull flag is set. A PropertyChanged handler moves between elements on element change and is
 * removed on dispose. The check runs on attach and whenever Time changes.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TalroNor.Mobile.Droid.CustomRenderers;
using TalroNor.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Util;
using TimePicker = Xamarin.Forms.TimePicker;

[assembly: Xamarin.Forms.ExportRenderer(typeof(TalroNor.Mobile.Forms.Controls.NullableTimePicker), typeof(TalroNor.Mobile.Droid.CustomRenderers.NullableTimePickerCustomRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class NullableTimePickerCustomRenderer : TimePickerRenderer
    {
        public NullableTimePickerCustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            // With no native control there is no text to blank, so no handler is wired.
            if (Control is null)
            {
                return;
            }

            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= HandlePropertyChanged;
            }
            if (e.NewElement != null)
            {
                e.NewElement.PropertyChanged += HandlePropertyChanged;
                // Checking on attach clears the text for an element that starts out null.
                ValidateTime(e.NewElement as NullableTimePicker);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.PropertyChanged -= HandlePropertyChanged;
            }

            base.Dispose(disposing);
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Time changes trigger the check; a change to IsNull alone does not.
            if (e.PropertyName == nameof(Element.Time) && Control != null)
                ValidateTime(Element as NullableTimePicker);
        }

        private void ValidateTime(NullableTimePicker timePicker)
        {
            // The null-conditional lets elements that are not NullableTimePicker, for which the
            // cast yields null, pass without blanking.
            if (timePicker?.IsNull == true)
                ((TextView)Control).Text = string.Empty;
        }
    }
}
