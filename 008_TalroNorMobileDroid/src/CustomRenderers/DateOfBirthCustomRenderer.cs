/*
 * Renders Forms DatePicker controls natively and blanks the displayed text whenever the bound date
 * counts as blank or minimum according to BlankDate. On element change, handlers move from the old
 * element to the new one, and they are detached on dispose. The check runs on attach, on date
 * selection and on Date property changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Widget;
using TELRETIA.Mobile.Core.Utilities;
using TalroNor.Mobile.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DatePicker = Xamarin.Forms.DatePicker;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.DatePicker), typeof(TalroNor.Mobile.Droid.CustomRenderers.DateOfBirthCustomRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class DateOfBirthCustomRenderer : DatePickerRenderer
    {
        public DateOfBirthCustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            // Without a native control there is no text to blank, so no handlers are wired.
            if (Control is null) return;
            if (e.OldElement != null)
            {
                e.OldElement.DateSelected -= HandleDateSelected;
                e.OldElement.PropertyChanged -= HandlePropertyChanged;
            }

            if (e.NewElement != null)
            {
                e.NewElement.DateSelected += HandleDateSelected;
                e.NewElement.PropertyChanged += HandlePropertyChanged;
                // Running the check once on attach clears a blank initial date straight away.
                ValidateDate(e.NewElement.Date);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.DateSelected -= HandleDateSelected;
                Element.PropertyChanged -= HandlePropertyChanged;
            }
            base.Dispose(disposing);
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Element.Date) && Control != null)
                ValidateDate(Element.Date);
        }

        private void HandleDateSelected(object sender, DateChangedEventArgs e)
        {
            if (Control != null)
                ValidateDate(e.NewDate);
        }

        private void ValidateDate(DateTime date)
        {
            // Only the date part is tested. A date that is not blank leaves the text set by the
            // base renderer unchanged.
            if (BlankDate.IsBlankOrMinValue(date.Date))
                ((TextView)Control).Text = string.Empty;
        }
    }
}
