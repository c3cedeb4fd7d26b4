/*
 * Renders NullableDatePicker controls natively and blanks the displayed text whenever the
 * control's IsNull flag is set. The check runs on attach, on date selection and on Date changes.
 * The renderer supplies its own DatePickerDialog: the OK button writes the picked date into the
 * element, unfocuses it, and runs the OK command of a DateTimePicker two levels up the parent
 * chain. Cancel only unfocuses.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Widget;
using TalroNor.Mobile.Droid.CustomRenderers;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DateTime = System.DateTime;
using DatePicker = Xamarin.Forms.DatePicker;

[assembly: Xamarin.Forms.ExportRenderer(typeof(TalroNor.Mobile.Forms.Controls.NullableDatePicker), typeof(TalroNor.Mobile.Droid.CustomRenderers.NullableDatePickerCustomRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class NullableDatePickerCustomRenderer : DatePickerRenderer
    {
        /// <summary>
        /// Holds the element from the latest OnElementChanged; the dialog callbacks read and write
        /// through it.
        /// </summary>
        protected DatePicker _element;

        public NullableDatePickerCustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (Control is null)
            {
                return;
            }

            if (e.OldElement != null)
            {
                // If there is no new element, the field keeps pointing at the detached element.
                _element = e.OldElement;
                e.OldElement.DateSelected -= HandleDateSelected;
                e.OldElement.PropertyChanged -= HandlePropertyChanged;
            }

            if (e.NewElement != null)
            {
                _element = e.NewElement;
                e.NewElement.DateSelected += HandleDateSelected;
                e.NewElement.PropertyChanged += HandlePropertyChanged;
                ValidateDate(e.NewElement as NullableDatePicker);
            }
        }

        protected override DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            // Positive and negative buttons are then set to OnOk and OnCancel, using the
            // platform's OK and Cancel labels.
            var dialog = new DatePickerDialog(Context, (o, e) =>
            {
                _element.Date = e.Date;
                ((IElementController)_element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                return;
            }, year, month, day);


            dialog.SetButton((int)DialogButtonType.Positive, Context.Resources.GetString(global::Android.Resource.String.Ok), OnOk);
            dialog.SetButton((int)DialogButtonType.Negative, Context.Resources.GetString(global::Android.Resource.String.Cancel), OnCancel);

            return dialog;
        }

        private void OnCancel(object sender, DialogClickEventArgs e)
        {
            _element.Unfocus();
        }

        private void OnOk(object sender, DialogClickEventArgs e)
        {
            // Reads the date straight from the dialog's picker instead of the date-set callback.
            _element.Date = ((DatePickerDialog)sender).DatePicker.DateTime;
            _element.Unfocus();

            // The OK command runs, with a null parameter, only when the grandparent is a
            // DateTimePicker.
            if (_element?.Parent?.Parent is DateTimePicker datetimePicker)
            {
                (_element.Parent.Parent as DateTimePicker).HandleOnOkCommand.Execute(null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed only when managed state is being disposed and an element is
            // attached.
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
                ValidateDate(Element as NullableDatePicker);
        }

        private void HandleDateSelected(object sender, DateChangedEventArgs e)
        {
            if (Control != null)
                ValidateDate(Element as NullableDatePicker);
        }

        private void ValidateDate(NullableDatePicker datePicker)
        {
            // When IsNull is false, the text set by the base renderer stays.
            if (datePicker.IsNull)
                ((TextView)Control).Text = string.Empty;
        }
    }
}
