/*
 * A radio-button view that binds its XAML to itself and exposes bindable Text and IsChecked
 * values. It raises CheckedChanged whenever IsChecked is assigned through its property setter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls.RadioButton
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ExcludeFromCodeCoverage]
	public partial class RadioButtonTemplate : ContentView
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioButtonTemplate), string.Empty, BindingMode.OneWay);
		public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButtonTemplate), default(bool), BindingMode.OneWay);

		public EventHandler<bool> CheckedChanged { get; set; }

		public int Id { get; set; }

		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		public bool IsChecked
		{
			get => (bool)GetValue(IsCheckedProperty);
			set
			{
				SetValue(IsCheckedProperty, value);
				// This fires on every call to the setter, even when the value does not change.
				// Bindings write through SetValue directly, so they skip this callback.
				CheckedChanged?.Invoke(this, value);
			}
		}

		public RadioButtonTemplate()
		{
			InitializeComponent();
			// The view is its own binding context, so its XAML reads Text and IsChecked from this
			// instance.
			BindingContext = this;
		}
	}
}
