/*
 * Builds the property search page entirely in code: a scrolling list of property cards, with a
 * full-size filter panel stacked over it in an AbsoluteLayout. The panel is added after the list,
 * so it draws on top whenever IsFilterVisible is true. Nearly all state lives in the binding
 * context, reached through path strings: filter values under CurrentPropertyFilters, lookup lists,
 * commands, and loading and paging flags. Static helpers build the repeated field rows and read
 * styles and converters from the application resources.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Common.Mobile.Forms.Extensions;
using Prirotix.Mobile.Forms.Pages;

using Xamarin.Essentials;
using Xamarin.Forms;

using FFImageLoading.Forms;



using AutoCompleteView = Common.Mobile.Forms.Controls.AutoCompleteView;
using InfiniteScrollBehavior = Common.Mobile.Forms.Behaviors.InfiniteScrollBehavior;
using FieldDefView = global::TalroNor.Mobile.Forms.Controls.FieldDefView;

namespace TalroNor.Mobile.Forms.Pages
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PropertyFilterListPage : BasePage
    {
        /// <summary>
        /// Set to the page itself and registered under the same name in the page's name scope.
        /// </summary>
        private global::TalroNor.Mobile.Forms.Pages.BasePage This;

        public PropertyFilterListPage()
        {
            // Only builds the view tree; bindings resolve once a BindingContext is assigned.
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("This", this);
            if (StyleId == null)
            {
                StyleId = "This";
            }
            This = this;

            var filterToolbarItem = new ToolbarItem();
            filterToolbarItem.SetBinding(MenuItem.TextProperty, "FilterAction");
            filterToolbarItem.SetBinding(MenuItem.CommandProperty, "ToggleFilterCommand");
            ToolbarItems.Add(filterToolbarItem);

            var rootLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Property list
            var listLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(listLayout, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(listLayout, AbsoluteLayoutFlags.All);

            var noRecordsLabel = new Label
            {
                Style = GetResource<Style>("NoRecordsFoundLabel"),
                Text = "No records found, tap 'Filter'."
            };
            noRecordsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("PropertyList.Count", converter: GetResource<IValueConverter>("IsZeroOrLess")));
            listLayout.Children.Add(noRecordsLabel);

            var propertyListView = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            propertyListView.SetBinding(ListView.ItemsSourceProperty, "PropertyList");
            propertyListView.SetBinding(ListView.SelectedItemProperty, "SelectedProperty", BindingMode.TwoWay);

            var propertyTemplateLoader = new PropertyCardTemplateLoader { root = this };
            var propertyTemplate = new DataTemplate(propertyTemplateLoader.LoadDataTemplate);
            propertyTemplateLoader.parentValues = new object[] { propertyTemplate, propertyListView, listLayout, rootLayout, this };
            propertyListView.ItemTemplate = propertyTemplate;

            var infiniteScrollBehavior = new InfiniteScrollBehavior();
            infiniteScrollBehavior.SetBinding(InfiniteScrollBehavior.LoadMoreCommandProperty, "LoadNextPageCommand");
            propertyListView.Behaviors.Add(infiniteScrollBehavior);
            listLayout.Children.Add(propertyListView);

            var loadingIndicator = new ActivityIndicator
            {
                Margin = new Thickness(0d, 10d),
                Color = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 10d,
                VerticalOptions = LayoutOptions.End
            };
            loadingIndicator.SetBinding(VisualElement.IsEnabledProperty, "IsLoading");
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            listLayout.Children.Add(loadingIndicator);

            rootLayout.Children.Add(listLayout);

            // Filter panel
            var filterLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(filterLayout, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(filterLayout, AbsoluteLayoutFlags.All);
            filterLayout.SetBinding(VisualElement.IsVisibleProperty, "IsFilterVisible");
            filterLayout.BackgroundColor = GetResource<Color>("DarkBackgroundColor");

            var fieldsLayout = new StackLayout();

            fieldsLayout.Children.Add(new Label
            {
                Text = "Filter By",
                Style = GetResource<Style>("MediumSizeLabel")
            });

            fieldsLayout.Children.Add(CreateFieldDefView("tbPropertyReferenceNo", "Property Reference #",
                CreateUpperCaseEntry("CurrentPropertyFilters.PropertyReferenceNo")));

            fieldsLayout.Children.Add(CreateFieldDefView("tbOwner", "Owner",
                CreateAutoCompleteView("CurrentPropertyFilters.PropertyOwnership.AutoCompleteObjectText", "PropertyOwnershipList", "PropertyOwnershipSelectedCommand")));

            fieldsLayout.Children.Add(CreateFieldDefView("ddSearchPropertyCategory", "Property Category",
                CreateAutoCompleteView("CurrentPropertyFilters.PropertyCategory.AutoCompleteObjectText", "PropertyCategoryList", "PropertyCategorySelectedCommand")));

            fieldsLayout.Children.Add(CreateFieldDefView("tbDescription", "Description",
                CreateUpperCaseEntry("CurrentPropertyFilters.Description")));

            fieldsLayout.Children.Add(CreateFieldDefView("ddSearchPropertyType", "Property Type",
                CreateAutoCompleteView("CurrentPropertyFilters.PropertyType.AutoCompleteObjectText", "PropertyTypeList", "PropertyTypeSelectedCommand")));

            fieldsLayout.Children.Add(CreateFieldDefView("ddPropertyDisposition", "Property Disposition",
                CreateAutoCompleteView("CurrentPropertyFilters.PropertyDisposition.AutoCompleteObjectText", "PropertyDispositionList", "PropertyDispositionSelectedCommand")));

            fieldsLayout.Children.Add(CreateFieldDefView("tbSeraialNumber", "Serial Number",
                CreateUpperCaseEntry("CurrentPropertyFilters.SerialNumber")));

            fieldsLayout.Children.Add(CreateFieldDefView("tbBrand", "Brand",
                CreateUpperCaseEntry("CurrentPropertyFilters.Brand")));

            fieldsLayout.Children.Add(CreateFieldDefView("tbModel", "Model",
                CreateUpperCaseEntry("CurrentPropertyFilters.Model")));

            fieldsLayout.Children.Add(CreateFieldDefView("ddPropertyColor", "Property Color",
                CreateAutoCompleteView("CurrentPropertyFilters.PropertyColor.AutoCompleteObjectText", "PropertyColorList", "PropertyColorSelectedCommand")));

            fieldsLayout.Children.Add(new Label
            {
                Text = "Or Filter By",
                Style = GetResource<Style>("MediumSizeLabel")
            });

            var barcodeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 5d
            };
            var barcodeScanButton = new Button();
            barcodeScanButton.SetBinding(Button.TextProperty, "BarcodeScanButtonFieldDefText");
            barcodeScanButton.SetBinding(Button.CommandProperty, "BarcodeScanCommand");
            barcodeScanButton.Style = GetResource<Style>("PrimaryButton");
            barcodeLayout.Children.Add(barcodeScanButton);
            fieldsLayout.Children.Add(barcodeLayout);

            fieldsLayout.Children.Add(CreateFieldDefView("tbBarcodeNumber", "Barcode Number",
                CreateUpperCaseEntry("CurrentPropertyFilters.BarcodeUpc")));

            filterLayout.Children.Add(new ScrollView { Content = fieldsLayout });

            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End
            };
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var cancelButton = new Button
            {
                Text = "Cancel"
            };
            cancelButton.SetBinding(Button.CommandProperty, "CloseCommand");
            cancelButton.CommandParameter = "Cancel";
            buttonGrid.Children.Add(cancelButton);

            var applyButton = new Button
            {
                Text = "Apply"
            };
            Grid.SetColumn(applyButton, 1);
            applyButton.SetBinding(Button.CommandProperty, "CloseCommand");
            applyButton.CommandParameter = "Apply";
            applyButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            applyButton.Style = GetResource<Style>("PrimaryButton");
            buttonGrid.Children.Add(applyButton);

            filterLayout.Children.Add(buttonGrid);

            rootLayout.Children.Add(filterLayout);

            Content = rootLayout;
        }

        /// <summary>
        /// ControlId and DefaultText are fixed per field, while PageId and GroupId come from the
        /// binding context, so every row shares one page and group. The input is stacked above a
        /// separator line.
        /// </summary>
        private static FieldDefView CreateFieldDefView(string controlId, string defaultText, View input)
        {
            var fieldDefView = new FieldDefView();
            fieldDefView.SetValue(FieldDefView.ControlIdProperty, controlId);
            fieldDefView.SetBinding(FieldDefView.PageIdProperty, "FieldDefPageId");
            fieldDefView.SetBinding(FieldDefView.GroupIdProperty, "FieldDefGroupId");
            fieldDefView.SetValue(FieldDefView.DefaultTextProperty, defaultText);

            var fieldLayout = new StackLayout();
            fieldLayout.Children.Add(input);
            fieldLayout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });

            fieldDefView.Field = fieldLayout;
            return fieldDefView;
        }

        /// <summary>
        /// Every text filter goes through the ToUpperCase resource converter on its binding.
        /// </summary>
        private static Entry CreateUpperCaseEntry(string path)
        {
            var entry = new Entry();
            entry.SetBinding(Entry.TextProperty, new Binding(path, converter: GetResource<IValueConverter>("ToUpperCase")));
            return entry;
        }

        private static AutoCompleteView CreateAutoCompleteView(string textPath, string itemsSourcePath, string itemSelectedCommandPath)
        {
            var autoCompleteView = new AutoCompleteView();
            // The text is bound through Editor.TextProperty with the same upper-case converter as
            // the plain entries.
            autoCompleteView.SetBinding(Editor.TextProperty, new Binding(textPath, converter: GetResource<IValueConverter>("ToUpperCase")));
            autoCompleteView.SetBinding(AutoCompleteView.ItemsSourceProperty, itemsSourcePath);
            autoCompleteView.SetBinding(AutoCompleteView.ItemSelectedCommandProperty, itemSelectedCommandPath);
            return autoCompleteView;
        }

        /// <summary>
        /// Throws if Application.Current is null, if the key is absent or if the stored value is
        /// not a T. Because the page constructor calls this, the resources must already be loaded.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds one card of the property list: a thin bar beside the description, type, color
        /// and brand of the item.
        /// </summary>
        private sealed class PropertyCardTemplateLoader
        {
            internal PropertyFilterListPage root;
            internal object[] parentValues;

            /// <summary>
            /// The DataTemplate calls this for each cell it creates, so every card gets its own
            /// controls bound to one list item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var details = new StackLayout
                {
                    Padding = new Thickness(0d, 10d),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 3d
                };
                // A null format shows the raw value. The others wrap it, so a Brand of "X" reads
                // "Brand: X".
                details.Children.Add(CreateCardLabel("Description", null));
                details.Children.Add(CreateCardLabel("PropertyType.AutoCompleteObjectText", "Property Type: {0}"));
                details.Children.Add(CreateCardLabel("PropertyColor.AutoCompleteObjectText", "Property Color: {0}"));
                details.Children.Add(CreateCardLabel("Brand", "Brand: {0}"));

                var row = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                // Fixed 3-unit-wide accent bar on the left edge of the card.
                row.Children.Add(new BoxView { BackgroundColor = GetResource<Color>("MelberelLtGrayColor"), WidthRequest = 3d });
                row.Children.Add(details);

                return new ViewCell { View = new Common.Mobile.Forms.Controls.CardView { CardContent = row } };
            }

            private static Label CreateCardLabel(string path, string stringFormat)
            {
                var label = new Label { Style = GetResource<Style>("CardBodyLabel") };
                label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
                return label;
            }
        }
    }
}
