/*
 * Renders SecondsTimePicker on Android as a non-editable white text field showing the element's
 * Time in its Format, or empty text when IsNull is set. Tapping the field opens a dialog with
 * hour, minute and second wheels, and turning any wheel rewrites the field text at once. OK writes
 * the chosen TimeSpan back to the element. Every dismissal shows the element's stored Time again,
 * so choices not confirmed with OK vanish from the field. The wheel fields are rebuilt on each
 * opening and read by UpdateTime and SaveAndUpdateTime.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Plugin.CurrentActivity;
using TalroNor.Mobile.Droid.CustomRenderers;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(TalroNor.Mobile.Forms.Controls.SecondsTimePicker), typeof(TalroNor.Mobile.Droid.CustomRenderers.SecondsTimePickerRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
	/// <summary>
	/// Second Picker.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SecondsTimePickerRenderer : ViewRenderer<Xamarin.Forms.Picker, FormsEditText>
	{
		/// <summary>
		/// Time LabelScreen
		/// </summary>
		FormsEditText timeLabel;

		/// <summary>
		/// Hour Picker.
		/// </summary>
		NumberPicker hourPicker;

		/// <summary>
		/// Mintue Picker.
		/// </summary>
		NumberPicker minutePicker;

		/// <summary>
		/// Second Picker.
		/// </summary>
		NumberPicker secondPicker;

		/// <summary>
		/// Time second Picker.
		/// </summary>
		SecondsTimePicker SecondsTimePicker;

		/// <summary>
		/// Messae Dialog 
		/// </summary>
		AlertDialog messageDialog;

		/// <summary>
		/// Initializes a new instance of the <see cref="SecondsTimePickerRenderer"/> class.
		/// </summary>
		public SecondsTimePickerRenderer() : base(global::Android.App.Application.Context)
		{
		}

		/// <summary>
		/// On Elemnt Changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null)
			{
				if (e.NewElement is SecondsTimePicker)
				{
					SecondsTimePicker = e.NewElement as SecondsTimePicker;
				}

				// The native field is created once; later element changes only refresh its text.
				if (Control == null)
				{
					CreateLabel();
				}

				string time = SecondsTimePicker.IsNull ? string.Empty : SecondsTimePicker.Time.ToString(SecondsTimePicker.Format);
				timeLabel.Text = time;
			}
		}

		/// <summary>
		/// On Element Property Changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			// Only Time and IsNull changes affect the shown text.
			if (e.PropertyName == nameof(SecondsTimePicker.Time) || e.PropertyName == nameof(SecondsTimePicker.IsNull))
			{
				ShowElementTime();
			}
		}

		/// <summary>
		/// Show the element's current time in the label.
		/// </summary>
		private void ShowElementTime()
		{
			timeLabel.Text = SecondsTimePicker.IsNull ? string.Empty : SecondsTimePicker.Time.ToString(SecondsTimePicker.Format);
		}

		/// <summary>
		/// Create the Label.
		/// </summary>
		private void CreateLabel()
		{
			timeLabel = new FormsEditText(Context);
			// Turning off focus keeps the keyboard from opening, so the value changes only through
			// the dialog.
			timeLabel.Focusable = false;
			timeLabel.FocusableInTouchMode = false;
			timeLabel.SetTextIsSelectable(false);
			timeLabel.SetTextSize(ComplexUnitType.Dip, 18);
			timeLabel.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
			timeLabel.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.ParseColor("#FFFFFF"));
			timeLabel.SetBackgroundColor(Android.Graphics.Color.Transparent);

			timeLabel.Click += OnTimeLabelClicked;

			this.SetNativeControl(timeLabel);
		}

		/// <summary>
		/// Time Label Clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTimeLabelClicked(object sender, EventArgs e)
		{
			// A null time opens no dialog, so an element with IsNull set cannot be edited here.
			if (SecondsTimePicker.IsNull)
				return;

			OpenPopup();
		}

		/// <summary>
		/// Open Popup.
		/// </summary>
		private void OpenPopup()
		{
			LinearLayout parent = new LinearLayout(Context);
			parent.SetGravity(GravityFlags.Center);

			// Wheels start at the element's current hours, minutes and seconds; ranges 0–23 and
			// 0–59 cover one day.
			hourPicker = new NumberPicker(Context);
			hourPicker.MinValue = 0;
			hourPicker.MaxValue = 23;
			hourPicker.Value = SecondsTimePicker.Time.Hours;
			hourPicker.ValueChanged += PickerValueChanged;
			hourPicker.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
			parent.AddView(hourPicker);

			minutePicker = new NumberPicker(Context);
			minutePicker.MinValue = 0;
			minutePicker.MaxValue = 59;
			minutePicker.Value = SecondsTimePicker.Time.Minutes;
			minutePicker.ValueChanged += PickerValueChanged;
			minutePicker.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
			parent.AddView(minutePicker);

			secondPicker = new NumberPicker(Context);
			secondPicker.MinValue = 0;
			secondPicker.MaxValue = 59;
			secondPicker.Value = SecondsTimePicker.Time.Seconds;
			secondPicker.ValueChanged += PickerValueChanged;
			secondPicker.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
			parent.AddView(secondPicker);

			var builder = new Android.App.AlertDialog.Builder(CrossCurrentActivity.Current.Activity);

			// A new dialog and new wheels are built on every tap, so the previous dialog is
			// disposed first.
			if (messageDialog != null)
			{
				messageDialog.Dispose();
			}

			messageDialog = builder.Create();
			messageDialog.SetTitle("Set Time");
			messageDialog.SetView(parent);
			messageDialog.SetButton("OK", (s, e) => { SaveAndUpdateTime(); });
			// Dismissal follows OK as well as cancel, so the field ends showing the element's
			// Time: the saved value after OK, the old one otherwise.
			messageDialog.DismissEvent += (s, e) => { ShowElementTime(); };
			messageDialog.Show();
		}

		/// <summary>
		/// Picker Value Changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PickerValueChanged(object sender, NumberPicker.ValueChangeEventArgs e)
		{
			UpdateTime();
		}

		/// <summary>
		/// Update Time.
		/// </summary>
		private void UpdateTime()
		{
			// Wheels at 1, 2 and 3 give TimeSpan 01:02:03, formatted with the element's Format;
			// only the label changes, not the element.
			TimeSpan time = new TimeSpan(hourPicker.Value, minutePicker.Value, secondPicker.Value);
			timeLabel.Text = time.ToString(SecondsTimePicker.Format);
		}

		/// <summary>
		/// Save and Update Time.
		/// </summary>
		private void SaveAndUpdateTime()
		{
			UpdateTime();

			// The element gets the wheel values only here; Dismiss then runs the DismissEvent
			// handler, which shows the saved Time.
			SecondsTimePicker.Time = new TimeSpan(hourPicker.Value, minutePicker.Value, secondPicker.Value);
			messageDialog.Dismiss();

		}
	}
}
