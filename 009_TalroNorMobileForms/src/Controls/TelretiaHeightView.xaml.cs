/*
 * Shows a height as a tappable label and swaps to a text entry for editing. When the entry loses
 * focus, its text is parsed and written to HeightValue. Each HeightValue change, from a binding or
 * from that edit, rebuilds the stored TelretiaHeight. The label then shows either the raw Height
 * number, when IsMetric is set, or the TelretiaHeight string. Changing IsMetric redraws the label
 * from the stored TelretiaHeight without changing the height. That stored object is the state the
 * handlers share.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class RexheightView : ContentView
    {
        /// <summary>
        /// Setting HeightValue rebuilds TelretiaHeight and refreshes the label; the default binding mode
        /// is two-way, so edits flow back to the source.
        /// </summary>
        public static readonly BindableProperty HeightValueProperty = BindableProperty.Create(nameof(HeightValue), typeof(int?), typeof(RexheightView), defaultValue: null, propertyChanged: HandleHeightChanged, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// IsReadonly is read only when the height changes, where it forces the label back into
        /// view; the tap handler does not check it.
        /// </summary>
        public static readonly BindableProperty IsReadonlyProperty = BindableProperty.Create(nameof(IsReadonly), typeof(bool), typeof(RexheightView), false, BindingMode.TwoWay);
        public static readonly BindableProperty IsMetricProperty = BindableProperty.Create(nameof(IsMetric), typeof(bool), typeof(RexheightView), false, BindingMode.TwoWay, propertyChanged: HandleMetricSettingChanged);

        /// <summary>
        /// This stays null until the first height change or edit; HandleMetricSettingChanged
        /// returns early while it is null.
        /// </summary>
        private TelretiaHeight _telretiaHeight;
        public TelretiaHeight TelretiaHeight { get => _telretiaHeight; set => _telretiaHeight = value; }
        public bool IsMetric { get => (bool)GetValue(IsMetricProperty); set => SetValue(IsMetricProperty, value); }
        public bool IsReadonly { get => (bool)GetValue(IsReadonlyProperty); set => SetValue(IsReadonlyProperty, value); }
        public int? HeightValue { get => (int?)GetValue(HeightValueProperty); set => SetValue(HeightValueProperty, value); }

        public RexheightView()
        {
            InitializeComponent();
            // The view starts in label mode with the entry hidden.
            HeightInputWrapper.IsVisible = false;
            HeightLabel.IsVisible = true;

            // An edit is committed when the entry loses focus; no other event commits it.
            HeightInput.Unfocused += OnHeightInputSubmit;
        }

        /// <summary>
        /// Each tap flips between label mode and entry mode; opening the entry focuses it, so the
        /// next loss of focus commits the typed text.
        /// </summary>
        private void HeightLabelWrapperTapped(object sender, EventArgs e)
        {
            if (HeightInputWrapper.IsVisible)
            {
                HeightInputWrapper.IsVisible = false;
                HeightLabelWrapper.IsVisible = true;
            }
            else
            {
                HeightInputWrapper.IsVisible = true;
                HeightLabelWrapper.IsVisible = false;
                HeightInput.Focus();
            }
        }

        private void OnHeightInputSubmit(object sender, EventArgs e)
        {
            // Empty text becomes null, a cleared height; text that is not an integer keeps the
            // height as it was.
            int? number = string.IsNullOrEmpty(HeightInput.Text) ? (int?)null : int.TryParse(HeightInput.Text, out var height) ? height : HeightValue;
            // HeightValue is then set to the Height that TelretiaHeight reports for the parsed
            // number, not to the parsed number itself.
            this.TelretiaHeight = new TelretiaHeight(number);
            // Writing HeightValue fires HandleHeightChanged, which rebuilds TelretiaHeight again and
            // updates the label.
            HeightValue = TelretiaHeight.Height;
            // After a commit the view always returns to label mode, whether or not the text
            // parsed.
            HeightInputWrapper.IsVisible = false;
            HeightLabelWrapper.IsVisible = true;
        }

        /// <summary>
        /// This runs for every HeightValue change, including the write made from
        /// OnHeightInputSubmit.
        /// </summary>
        private static void HandleHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var heightSelector = (RexheightView)bindable;
            // A null value also builds a TelretiaHeight, so the label is redrawn for a cleared
            // height too.
            heightSelector.TelretiaHeight = new TelretiaHeight((int?)newValue);

            // Update the display
            if (heightSelector.IsMetric)
                heightSelector.HeightLabel.Text = heightSelector.TelretiaHeight.Height.ToString();
            else
                heightSelector.HeightLabel.Text = heightSelector.TelretiaHeight.ToTelretiaString();

            // In read-only mode the entry is hidden whenever the value changes, even if it was
            // open.
            if (heightSelector.IsReadonly)
            {
                heightSelector.HeightInputWrapper.IsVisible = false;
                heightSelector.HeightLabelWrapper.IsVisible = true;
            }
        }

        private static void HandleMetricSettingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var heightSelector = (RexheightView)bindable;
            // Before any height has been set there is nothing to redraw, so a change of units is
            // ignored.
            if (heightSelector.TelretiaHeight == null) return;
            // Update the display
            if (heightSelector.IsMetric)
                heightSelector.HeightLabel.Text = heightSelector.TelretiaHeight.Height.ToString();
            else
                heightSelector.HeightLabel.Text = heightSelector.TelretiaHeight.ToTelretiaString();
        }
    }
}
