/*
 * A label that writes its own Text from a nullable Date, using date and time formats taken from
 * the user's settings. The formats are static, so every label shares them. They are reloaded each
 * time a label is constructed. Text is rebuilt only when Date changes, so later changes to
 * IsUtcToLocalTime or IsTimeVisible do not reformat it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TELRETIA.Mobile.Core.Services.iTrak;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls.iTrak
{
	[ExcludeFromCodeCoverage]
	public class DateTimeFormatLabel : Label
	{
		#region Properties

		public static readonly BindableProperty DateProperty =
			BindableProperty.Create(nameof(Date), typeof(DateTime?), typeof(DateTimeFormatLabel), default, BindingMode.OneWay, propertyChanged: HandleDateChanged);

		public static readonly BindableProperty IsUtcToLocalTimeProperty =
			BindableProperty.Create(nameof(IsUtcToLocalTime), typeof(bool), typeof(DateTimeFormatLabel), default(bool), BindingMode.OneWay);

		public static readonly BindableProperty IsTimeVisibleProperty =
			BindableProperty.Create(nameof(IsTimeVisible), typeof(bool), typeof(DateTimeFormatLabel), true, BindingMode.OneWay);

		/// <summary>
		/// This factory is settable, so the settings source can be swapped. It is called once per
		/// constructed label.
		/// </summary>
		public static Func<IUserData> UserDataFactory { get; set; } = Common.Mobile.Core.Utilities.DI.Get<IUserData>;

		/// <summary>
		/// This stays null until settings have been read. A null read keeps whatever formats were
		/// loaded before.
		/// </summary>
		private static string _dateTimeFormat;

		private static string _dateFormat;

		public DateTime? Date
		{
			get => (DateTime?)GetValue(DateProperty);
			set => SetValue(DateProperty, value);
		}

		public bool IsUtcToLocalTime
		{
			get => (bool)GetValue(IsUtcToLocalTimeProperty);
			set => SetValue(IsUtcToLocalTimeProperty, value);
		}

		public bool IsTimeVisible
		{
			get => (bool)GetValue(IsTimeVisibleProperty);
			set => SetValue(IsTimeVisibleProperty, value);
		}

		public DateTimeFormatLabel()
		{
			SetFormats();
		}

		#endregion

		#region Methods

		private static void SetFormats()
		{
			global::iTrak.Mobile.DTO.UserSettings userSettings = UserDataFactory().GetUserSettings();

			if (userSettings != null)
			{
				// For example, "dd/MM/yyyy" and "HH:mm" give "dd/MM/yyyy HH:mm".
				_dateTimeFormat = $"{userSettings.DateFormat} {userSettings.TimeFormat}";
				_dateFormat = userSettings.DateFormat;
			}
		}

		private static void HandleDateChanged(BindableObject bindable, object oldValue, object newValue)
		{
			ChangeDateFormat(bindable);
		}

		private static void ChangeDateFormat(BindableObject bindable)
		{
			// This returns when the bindable is not this label type or when Date is null, leaving
			// Text unchanged.
			if (!(bindable is DateTimeFormatLabel { Date: { } } dateTimeFormatLabel))
				return;

			// Local conversion takes precedence over IsTimeVisible, so converted values always
			// include the time.
			if (dateTimeFormatLabel.IsUtcToLocalTime)
			{
				dateTimeFormatLabel.Text = dateTimeFormatLabel.Date.Value.ToLocalTime().ToString(_dateTimeFormat);
			}
			else if (dateTimeFormatLabel.IsTimeVisible)
			{
				// If no settings were read, the format is null and DateTime falls back to its
				// general "G" pattern.
				dateTimeFormatLabel.Text = dateTimeFormatLabel.Date.Value.ToString(_dateTimeFormat);
			}
			else
			{
				// Shows the whole date alone, formatted with the user date format, or the short date
				// pattern while no settings were read.
				dateTimeFormatLabel.Text = dateTimeFormatLabel.Date.Value.ToString(_dateFormat ?? "d");
			}
		}

		#endregion
	}
}
