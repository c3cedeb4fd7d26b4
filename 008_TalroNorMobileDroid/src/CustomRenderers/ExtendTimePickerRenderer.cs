/*
 * Replaces the native Forms TimePicker with a read-only EditText that opens an Android
 * TimePickerDialog on click or focus. The text shows the element's Time as HHmm or hh:mm tt,
 * depending on the session's 24-hour flag. The dialog is created once, seeded from that text, and
 * then reused. Choosing a time writes it back to the element's Time property and reformats the
 * text; Time property changes also reformat it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Common.Mobile.Core.Utilities;
using TalroNor.Mobile.Droid.CustomRenderers;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TimePicker = Xamarin.Forms.TimePicker;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.TimePicker), typeof(TalroNor.Mobile.Droid.CustomRenderers.ExtendTimePickerRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class ExtendTimePickerRenderer : ViewRenderer<TimePicker, EditText>, TimePickerDialog.IOnTimeSetListener
    {
        /// <summary>
        /// Created by the first ShowTimePicker call and kept for later shows, so its starting time
        /// comes from the text at that first moment.
        /// </summary>
        private TimePickerDialog dialog;

        public ExtendTimePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            // The native control is built only once; later element changes keep the existing
            // EditText and its handlers.
            if (Control is null)
            {
                EditText editText = new EditText(Context);
                editText.Focusable = false;
                editText.FocusableInTouchMode = false;
                editText.Clickable = false;

                editText.FocusChange += Control_FocusChange;
                // A null key listener means the text cannot be typed into.
                editText.KeyListener = null;
                editText.Click += Control_Click;
                SetNativeControl(editText);

                if (e.NewElement != null)
                {
                    // Adding the TimeSpan to DateTime.MinValue yields a DateTime whose clock part
                    // is the time; e.g. 14:05 shows as 1405 or 02:05 PM.
                    var tm = DateTime.MinValue + e.NewElement.Time;
                    if (ZenmerelMobileSession.IsTime24H)
                    {
                        Control.Text = tm.ToString("HHmm");
                    }
                    else
                    {
                        Control.Text = tm.ToString("hh:mm tt");
                    }
                }
            }
        }
        private void Control_FocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                ShowTimePicker();
            }
        }

        private void Control_Click(object sender, EventArgs e)
        {
            ShowTimePicker();
        }

        private void ShowTimePicker()
        {
            if (dialog == null)
            {
                // Empty text seeds the dialog with the current clock time.
                if (string.IsNullOrWhiteSpace(Control.Text))
                {
                    dialog = new TimePickerDialog(Context, this, DateTime.Now.Hour, DateTime.Now.Minute, ZenmerelMobileSession.IsTime24H);
                }
                else if (Control.Text.Length == 4)
                {
                    string hour = Control.Text.Substring(0, 2);
                    string minute = Control.Text.Substring(Control.Text.Length - 2, 2);
                    dialog = new TimePickerDialog(Context, this, Int32.Parse(hour), Int32.Parse(minute), true);
                }
                else
                {
                    // Otherwise the text is read as hh:mm tt: 02:05 PM becomes 14:05, 12:30 AM
                    // becomes 0:30, and 12:xx PM stays at 12.
                    var hour = Int32.Parse(Control.Text.Substring(0, 2));
                    if (Control.Text.ToUpper().Contains("PM"))
                    {
                        if (hour < 12)
                        {
                            hour += 12;
                        }
                    }
                    else if (hour == 12)
                    {
                        hour = 0;
                    }
                    int minuteIndex = Control.Text.IndexOf(':');
                    var minute = Control.Text.Substring(minuteIndex + 1, 2);
                    dialog = new TimePickerDialog(Context, this, hour, Int32.Parse(minute), false);
                }            
            }
            dialog.Show();
        }

             
        public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            var hourMinute = new TimeSpan(hourOfDay, minute, 0);
            // SetValue pushes the picked time into the element, which raises the Time property
            // change handled in OnElementPropertyChanged.
            Element.SetValue(TimePicker.TimeProperty, hourMinute);

            try
            {
                var st = DateTime.MinValue + hourMinute;
                Control.Text = st.ToString(ZenmerelMobileSession.IsTime24H ? "HHmm" : "hh:mm tt");
            }
            catch(Exception ex)
            {
                Logger.Log(ex);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared case-insensitively through ToUpper.
            if (e.PropertyName.ToUpper().Equals("TIME"))
            {
                var st = DateTime.MinValue + Element.Time;
                if (ZenmerelMobileSession.IsTime24H)
                {
                    Control.Text = st.ToString("HHmm");
                }
                else
                {
                    Control.Text = st.ToString("hh:mm tt");
                }
            }
            else if (e.PropertyName.ToUpper().Equals("ISENABLED"))
            {
                Control.Enabled = !Control.Enabled;
            }
        }
    }
}
