/*
 * Turns the checked state of two radio buttons and a toggle switch into one two-way bindable
 * Product value, and sends tooltip taps to a bindable command. The checked-change, toggle and
 * label-tap handlers all lead to UpdateSelectedProduct. The _isHandled flag links a radio button's
 * own checked change to its tap handler, so a tap that already changed the button is not toggled
 * again, while a tap on a checked button can clear it.
 */
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Base;
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Common.Mobile.Forms.Controls.FirstLaunch
{
    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductSelectionView
    {
        /// <summary>
        /// Set when a radio button's checked state changes, so the tap handler skips its own
        /// toggle; cleared after each radio tap and by the label handlers.
        /// </summary>
        private bool _isHandled;

        /// <summary>
        /// Two-way, so the recomputed selection flows back to the bound source; starts as
        /// Product.None.
        /// </summary>
        public static readonly BindableProperty SelectedProductProperty = BindableProperty.Create(
            nameof(SelectedProduct),
            typeof(Product),
            typeof(ProductSelectionView),
            Product.None,
            BindingMode.TwoWay);

        public Product SelectedProduct
        {
            get => (Product)GetValue(SelectedProductProperty);
            set => SetValue(SelectedProductProperty, value);
        }

        public static readonly BindableProperty TooltipCommandProperty = BindableProperty.Create(
            nameof(TooltipCommand),
            typeof(TapCommand<TooltipProduct>),
            typeof(ProductSelectionView),
            default,
            BindingMode.TwoWay);

        public TapCommand<TooltipProduct> TooltipCommand
        {
            get => (TapCommand<TooltipProduct>)GetValue(TooltipCommandProperty);
            set => SetValue(TooltipCommandProperty, value);
        }

        public ProductSelectionView()
        {
            InitializeComponent();
        }

        private void OnRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            _isHandled = true;
            UpdateSelectedProduct();
        }

        private void UpdateSelectedProduct()
        {
            // The iTrak button is tested first, then TalroNor, then the switch alone: iTrak
            // checked with the switch on gives iTrak_Prirotix, nothing checked with the switch on
            // gives Prirotix, and nothing at all stays None.
            Product newProduct = Product.None;

            if (iTrakRadioButton.IsChecked)
                newProduct = prirotixSwitch.IsToggled ? Product.iTrak_Prirotix : Product.iTrak;
            else if (talroNorRadioButton.IsChecked)
                newProduct = prirotixSwitch.IsToggled ? Product.TalroNor_Prirotix : Product.TalroNor;
            else if (prirotixSwitch.IsToggled)
                newProduct = Product.Prirotix;

            SelectedProduct = newProduct;
        }

        private void OnPrirotixLabelTapped(object sender, EventArgs e)
        {
            // Setting IsToggled raises OnSwitchToggled, which recomputes the selection.
            prirotixSwitch.IsToggled = !prirotixSwitch.IsToggled;
        }

        private void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            UpdateSelectedProduct();
        }

        private void OniTrakLabelTapped(object sender, EventArgs e)
        {
            iTrakRadioButton.IsChecked = !iTrakRadioButton.IsChecked;
            // The toggle raises OnRadioButtonCheckedChanged, which sets the flag; no radio tap
            // follows a label tap, so it is cleared here.
            _isHandled = false;
        }

        private void OnTalroNorLabelTapped(object sender, EventArgs e)
        {
            talroNorRadioButton.IsChecked = !talroNorRadioButton.IsChecked;
            _isHandled = false;
        }

        private void OnRadioButtonTapped(object sender, EventArgs e)
        {
            // If the tap changed nothing, such as a tap on an already checked button, the button
            // is flipped here, which unchecks it.
            if (!_isHandled && sender is RadioButton radioButton)
            {
                radioButton.IsChecked = !radioButton.IsChecked;
            }

            _isHandled = false;
        }

        private void OnTooltipTapped(object sender, EventArgs e)
        {
            if (sender is ContentView contentView)
            {
                // Matched by reference to the named tooltip views; any other sender does nothing,
                // and a null command is skipped.
                if (contentView == talroNorTooltip)
                    TooltipCommand?.Execute(TooltipProduct.TalroNor);
                else if (contentView == iTrakTooltip)
                    TooltipCommand?.Execute(TooltipProduct.iTrak);
                else if (contentView == prirotixTooltip)
                    TooltipCommand?.Execute(TooltipProduct.Prirotix);
            }
        }
    }
}
