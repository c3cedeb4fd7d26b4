/*
 * Builds a contact search page entirely in code: a toolbar filter button, a list of contact cards,
 * and a filter panel of labelled inputs laid over the list. Both the list layout and the filter
 * panel fill the whole AbsoluteLayout. The panel is added second, so it covers the list while
 * "IsFilterVisible" is true. All data and commands come from string binding paths on the page's
 * binding context, while converters, styles and colors are read once by key from the application
 * resources during construction. Cancel and Apply both run "CloseCommand" and differ only in their
 * command parameter.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    public partial class ContactFilterListPage : BasePage
    {
        public ContactFilterListPage()
        {
            // Builds the layout in code (InitializeComponent below).
            InitializeComponent();
        }

        protected override bool ShowMenu => true;

        private void InitializeComponent()
        {
            var filterItem = new ToolbarItem();
            filterItem.SetBinding(MenuItem.TextProperty, "FilterAction");
            filterItem.SetBinding(MenuItem.CommandProperty, "ToggleFilterCommand");
            ToolbarItems.Add(filterItem);

            var root = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var listLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            AbsoluteLayout.SetLayoutBounds(listLayout, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(listLayout, AbsoluteLayoutFlags.All);

            var emptyLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "No records found, tap 'Filter'."
            };
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, "ContactList.Count",
                converter: GetResource<IValueConverter>("IsZeroOrLess"));
            listLayout.Children.Add(emptyLabel);

            var contactList = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            contactList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ContactList");
            contactList.SetBinding(ListView.SelectedItemProperty, "SelectedContact", BindingMode.TwoWay);
            contactList.ItemTemplate = new DataTemplate(CreateContactTemplate);
            listLayout.Children.Add(contactList);
            root.Children.Add(listLayout);

            var filterLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("DarkBackgroundColor")
            };
            AbsoluteLayout.SetLayoutBounds(filterLayout, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(filterLayout, AbsoluteLayoutFlags.All);
            filterLayout.SetBinding(VisualElement.IsVisibleProperty, "IsFilterVisible");

            var fields = new StackLayout();
            fields.Children.Add(CreateFieldDef("tbFirstName", "First Name",
                CreateEntryField("ContactFilters.FirstName", true, false)));
            fields.Children.Add(CreateFieldDef("tbMiddleName", "Middle Name",
                CreateEntryField("ContactFilters.MiddleName", true, false)));
            fields.Children.Add(CreateFieldDef("tbLastName", "Last Name",
                CreateEntryField("ContactFilters.LastName", true, false)));
            fields.Children.Add(CreateTwoColumnGrid(
                CreateFieldDef("tbAge", "Age", CreateEntryField("ContactFilters.Age", false, true)),
                CreateFieldDef("tbAgeRange", "Age Range", CreateEntryField("ContactFilters.AgeRange", false, true))));
            fields.Children.Add(CreateFieldDef("tbSSNumber", "SSnumber",
                CreateEntryField("ContactFilters.SSNumber", true, false)));
            fields.Children.Add(CreateFieldDef("ddlRace", "Race",
                CreateAutoCompleteField("ContactFilters.Race.AutoCompleteObjectText", "RaceList", "RaceEthnicitySelectedCommand")));
            fields.Children.Add(CreateFieldDef("ddlGender", "Gender",
                CreateAutoCompleteField("ContactFilters.Gender.AutoCompleteObjectText", "GenderList", "GenderSelectedCommand")));
            fields.Children.Add(CreateTwoColumnGrid(
                CreateFieldDef("tbHeight", "Height", CreateEntryField("ContactFilters.Height", false, true)),
                CreateFieldDef("tbHeightRange", "Height Range", CreateEntryField("ContactFilters.HeightRange", false, true))));
            fields.Children.Add(CreateTwoColumnGrid(
                CreateFieldDef("tbWeight", "Weight", CreateEntryField("ContactFilters.Weight", false, true)),
                CreateFieldDef("tbWeightRange", "Weight Range", CreateEntryField("ContactFilters.WeightRange", false, true))));

            filterLayout.Children.Add(new ScrollView { Content = fields });

            var buttons = new Grid
            {
                HorizontalOptions = LayoutOptions.End,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var cancelButton = new Button { Text = "Cancel", CommandParameter = "Cancel" };
            cancelButton.SetBinding(Button.CommandProperty, "CloseCommand");
            buttons.Children.Add(cancelButton);

            var applyButton = new Button
            {
                Text = "Apply",
                CommandParameter = "Apply",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = GetResource<Style>("PrimaryButton")
            };
            Grid.SetColumn(applyButton, 1);
            applyButton.SetBinding(Button.CommandProperty, "CloseCommand");
            buttons.Children.Add(applyButton);

            filterLayout.Children.Add(buttons);
            root.Children.Add(filterLayout);

            Content = root;
        }

        private static T GetResource<T>(string key)
        {
            // The cast throws if the key is absent or holds another type, so a missing resource
            // makes page construction fail.
            return (T)Application.Current.Resources[key];
        }

        private static FieldDefView CreateFieldDef(string controlId, string defaultText, StackLayout field)
        {
            // Only PageId is bound, from the binding context's "FieldDefPageId"; control id, group
            // -1 and default text are fixed per field.
            var fieldDef = new FieldDefView();
            fieldDef.SetValue(FieldDefView.ControlIdProperty, controlId);
            fieldDef.SetBinding(FieldDefView.PageIdProperty, "FieldDefPageId");
            fieldDef.SetValue(FieldDefView.GroupIdProperty, -1);
            fieldDef.SetValue(FieldDefView.DefaultTextProperty, defaultText);
            fieldDef.Field = field;
            return fieldDef;
        }

        private static StackLayout CreateEntryField(string path, bool upperCase, bool numeric)
        {
            var entry = new Entry();
            // With upperCase the binding goes through the "ToUpperCase" converter; otherwise the
            // converter is null and the binding is plain.
            entry.SetBinding(Entry.TextProperty, path,
                converter: upperCase ? GetResource<IValueConverter>("ToUpperCase") : null);
            // Numeric only switches the keyboard and does not restrict what text reaches the bound
            // property.
            if (numeric)
            {
                entry.Keyboard = Keyboard.Numeric;
            }

            var layout = new StackLayout();
            layout.Children.Add(entry);
            layout.Children.Add(new BoxView { Style = GetResource<Style>("FieldSeparator") });
            return layout;
        }

        private static StackLayout CreateAutoCompleteField(string textPath, string itemsPath, string commandPath)
        {
            var autoComplete = new AutoCompleteView();
            autoComplete.SetBinding(Editor.TextProperty, textPath);
            autoComplete.SetBinding(AutoCompleteView.ItemsSourceProperty, itemsPath);
            autoComplete.SetValue(AutoCompleteView.TitleProperty, "Group");
            // Picking an item runs the bound command, for example "GenderSelectedCommand" for the
            // gender field.
            autoComplete.SetBinding(AutoCompleteView.ItemSelectedCommandProperty, commandPath);

            var layout = new StackLayout();
            layout.Children.Add(autoComplete);
            return layout;
        }

        private static Grid CreateTwoColumnGrid(View left, View right)
        {
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            grid.Children.Add(left);
            // Left stays in the default column 0; both columns are star-sized, so each control
            // gets half the width.
            Grid.SetColumn(right, 1);
            grid.Children.Add(right);
            return grid;
        }

        /// <summary>
        /// One card per contact: the external-source marker, the name, the date of birth and the
        /// SSN caption from the field definitions.
        /// </summary>
        private static ViewCell CreateContactTemplate()
        {
            var odbcLabel = new Label { Text = "X - External Data Source Match", Style = GetResource<Style>("OdbcLabel") };
            odbcLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ODBCContactId",
                converter: GetResource<IValueConverter>("NullOrWhiteSpace"), converterParameter: "false"));

            var nameLabel = new Label { LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5) };
            nameLabel.SetBinding(Label.TextProperty, "FullName");
            // This is a dynamic resource, so it follows later changes to "CardTitleLabel", unlike
            // the styles read once through GetResource.
            nameLabel.SetDynamicResource(VisualElement.StyleProperty, "CardTitleLabel");

            var dateOfBirthLabel = new Label { Style = GetResource<Style>("CardBodyLabel") };
            // The converter receives two values: the DateOfBirth binding and a second binding
            // whose path is "-1", together with the parameter "true".
            dateOfBirthLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = GetResource<IMultiValueConverter>("DateOfBirth"),
                ConverterParameter = "true",
                Bindings = { new Binding("DateOfBirth"), new Binding("-1") }
            });

            // Inside the template, the binding context is the contact item, so "SSN" and
            // "FieldDefPageId" are read from each contact. It shares control id "tbSSNumber" with
            // the filter's SSN field.
            var ssnLabel = new FieldDefLabel { ControlId = "tbSSNumber", GroupId = -1, DefaultText = "SSNumber", Style = GetResource<Style>("CardBodyLabel") };
            ssnLabel.SetBinding(Label.TextProperty, "SSN");
            ssnLabel.SetBinding(FieldDefLabel.PageIdProperty, "FieldDefPageId");

            var details = new StackLayout { Padding = new Thickness(0, 10), Spacing = 3, HorizontalOptions = LayoutOptions.FillAndExpand };
            details.Children.Add(odbcLabel);
            details.Children.Add(nameLabel);
            details.Children.Add(dateOfBirthLabel);
            details.Children.Add(ssnLabel);

            var row = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
            // Draws a 3-unit gray strip down the card's left edge, beside the details.
            row.Children.Add(new BoxView { BackgroundColor = GetResource<Color>("MelberelLtGrayColor"), WidthRequest = 3 });
            row.Children.Add(details);

            return new ViewCell { View = new CardView { CardContent = row } };
        }
    }
}
