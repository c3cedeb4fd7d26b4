/*
 * Shows one caption/value row whose caption and visibility depend on a cached field configuration.
 * The configuration is looked up by ControlId, PageId, GroupId and DefaultText. A change to any of
 * these four keys rewrites the caption and then recomputes visibility. A change to DataValue
 * copies the value into the second label and then recomputes visibility. A change to the
 * visibility flag only recomputes visibility.
 */
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class FieldDefOneRowGrid : ContentView
    {
        /// <summary>
        /// Resolved from the DI container once per instance; GetMobileFieldConfig uses it for every
        /// lookup.
        /// </summary>
        private readonly FieldDefFieldData _fieldDefFieldData = Common.Mobile.Core.Utilities.DI.Get<FieldDefFieldData>();

        #region Bindable properties ...
        /// <summary>
        /// Defaults to true, so whether the row shows then rests on the value text and the
        /// configuration.
        /// </summary>
        public static readonly BindableProperty FieldDefOneRowGridIsVisibleProperty = BindableProperty.Create(
            "FieldDefOneRowGridIsVisible", typeof(bool), typeof(FieldDefOneRowGrid), true, BindingMode.OneWay, null, HandleIsVisibleChanged);

        /// <summary>
        /// Gets or sets whether the grid is visible or not.
        /// </summary>
        public bool FieldDefOneRowGridIsVisible
        {
            get { return (bool)GetValue(FieldDefOneRowGridIsVisibleProperty); }
            set { SetValue(FieldDefOneRowGridIsVisibleProperty, value); }
        }

        /// <summary>
        /// ControlId, PageId, GroupId and DefaultText all share HandleTextChanged. Since bindings
        /// can set them in any order, the handler does nothing until GetMobileFieldConfig finds a
        /// configuration.
        /// </summary>
        public static readonly BindableProperty ControlIdProperty = BindableProperty.Create(
            "ControlId", typeof(string), typeof(FieldDefOneRowGrid), null, BindingMode.OneWay, null, HandleTextChanged);

        public string ControlId
        {
            get { return (string)GetValue(ControlIdProperty); }
            set { SetValue(ControlIdProperty, value); }
        }

        public static readonly BindableProperty PageIdProperty = BindableProperty.Create(
            "PageId", typeof(int), typeof(FieldDefOneRowGrid), 0, BindingMode.OneWay, null, HandleTextChanged);

        public int PageId
        {
            get { return (int)GetValue(PageIdProperty); }
            set { SetValue(PageIdProperty, value); }
        }

        public static readonly BindableProperty GroupIdProperty = BindableProperty.Create(
            "GroupId", typeof(int), typeof(FieldDefOneRowGrid), 0, BindingMode.OneWay, null, HandleTextChanged);

        public int GroupId
        {
            get { return (int)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        public static readonly BindableProperty DefaultTextProperty = BindableProperty.Create(
            "DefaultText", typeof(string), typeof(FieldDefOneRowGrid), null, BindingMode.OneWay, null, HandleTextChanged);

        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        public static readonly BindableProperty DataValueProperty = BindableProperty.Create(
            "DataValue", typeof(string), typeof(FieldDefOneRowGrid), null, BindingMode.OneWay, null, HandleDataValueChanged);

        public string DataValue
        {
            get { return (string)GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }
        #endregion

        public FieldDefOneRowGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the row only when the flag is true and the second label has text. When a
        /// configuration is found, its IsVisible must also be true. For example, a flag of true,
        /// value "12" and a config with IsVisible false hides the row. An empty or null value
        /// always hides it.
        /// </summary>
        private static void HandleIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefOneRowGrid)bindable;
            ContentView contentView = (ContentView)bindable;

            var mobileFieldConfig = control.GetMobileFieldConfig();

            if (mobileFieldConfig == null)
            {
                contentView.IsVisible = control.FieldDefOneRowGridIsVisible && !string.IsNullOrEmpty(control.SecondColumnLabel.Text);
            }
            else
            {
                contentView.IsVisible = mobileFieldConfig.IsVisible && control.FieldDefOneRowGridIsVisible && !string.IsNullOrEmpty(control.SecondColumnLabel.Text);
            }
        }

        /// <summary>
        /// Without a configuration the caption is left as it is and visibility is not recomputed
        /// here.
        /// </summary>
        private static void HandleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefOneRowGrid)bindable;

            var mobileFieldConfig = control.GetMobileFieldConfig();
            if (mobileFieldConfig == null)
            {
                return;
            }

            // Prefers the configured name and falls back to DefaultText; a null DefaultText yields
            // just ": ".
            control.FirstColumnLabel.Text = !string.IsNullOrWhiteSpace(mobileFieldConfig.Name)
                ? mobileFieldConfig.Name + ": "
                : control.DefaultText + ": ";

            // Runs after the caption update because a newly found configuration can change
            // IsVisible.
            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }

        private static void HandleDataValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FieldDefOneRowGrid)bindable;
            // Must happen before the visibility check, which reads this label's text rather than
            // DataValue.
            control.SecondColumnLabel.Text = (string)newValue;

            HandleIsVisibleChanged(bindable, oldValue, newValue);
        }

        /// <summary>
        /// Performs a lookup only when ControlId is not blank, PageId is positive and GroupId is
        /// nonzero, so a negative GroupId is still looked up. With PageId 0, the default, it
        /// returns null, and callers treat null as no configuration.
        /// </summary>
        private MobileFieldConfig GetMobileFieldConfig()
        {
            if (!string.IsNullOrWhiteSpace(ControlId) && PageId > 0 && GroupId != 0)
            {
                return _fieldDefFieldData.GetMobileFieldConfigByIdFromCache(ControlId, PageId, GroupId, DefaultText);
            }
            
            return null;
        }
    }
}
