/*
 * Builds the incident file info tab in code. Two stacked layouts share the page, one editable and
 * one read-only, and the parent's IsReadOnly flag shows only one of them, since the editable one
 * goes through the Negate converter. Paths starting with "Parent." reach the tabbed page model and
 * its IncidentFileModel; the other paths bind to the detail page model's lists, commands and
 * captions.
 */
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls.iTrak;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    public partial class IncidentFileDetailPage : BasePage
    {
        void InitializeComponent()
        {
            Title = "Info";
            Icon = "tab_case_report.png";

            // Editable layout, shown while the incident file is not read-only.
            var editLayout = new StackLayout();
            editLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Parent.IsReadOnly", converter: GetResource<IValueConverter>("Negate")));

            editLayout.Children.Add(CreateFieldDefView("tbIncidentFileNumber", "Incident File #",
                CreateLabel("Parent.IncidentFileModel.IncidentFileNumber", false)));

            var reportedDatePicker = new DateTimePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            reportedDatePicker.SetBinding(DateTimePicker.DateTimeProperty, "Parent.IncidentFileModel.ReportedDate", BindingMode.TwoWay);
            var reportedDateField = CreateFieldDefView("tmRD", "Reported Date", reportedDatePicker);
            reportedDateField.HorizontalOptions = LayoutOptions.FillAndExpand;
            editLayout.Children.Add(reportedDateField);

            var occurredDatePicker = new DateTimePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            occurredDatePicker.SetBinding(DateTimePicker.DateTimeProperty, "Parent.IncidentFileModel.IncidentFileOccurredDate", BindingMode.TwoWay);
            occurredDatePicker.SetBinding(DateTimePicker.MustBeLessThanDateProperty, "Parent.IncidentFileModel.IncidentFileOccurredTillDate");
            var occurredDateField = CreateFieldDefView("tmOccurred", "Date /Time Occurred", occurredDatePicker);
            occurredDateField.HorizontalOptions = LayoutOptions.FillAndExpand;
            editLayout.Children.Add(occurredDateField);

            var endDateSwitch = new FieldDefSwitch();
            endDateSwitch.SetBinding(FieldDefSwitch.IsToggledProperty, "Parent.IncidentFileModel.IsEndDateVisible");
            endDateSwitch.SetValue(FieldDefSwitch.ControlIdProperty, "dtID");
            endDateSwitch.SetValue(FieldDefSwitch.PageIdProperty, 999);
            endDateSwitch.SetValue(FieldDefSwitch.DefaultTextProperty, "To Date");
            editLayout.Children.Add(endDateSwitch);

            var endDatePicker = new DateTimePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            endDatePicker.SetBinding(DateTimePicker.DateTimeProperty, "Parent.IncidentFileModel.IncidentFileOccurredTillDate", BindingMode.TwoWay);
            endDatePicker.SetBinding(DateTimePicker.MustBeGreaterThanDateProperty, "Parent.IncidentFileModel.IncidentFileOccurredDate");
            endDatePicker.SetBinding(VisualElement.IsVisibleProperty, "Parent.IncidentFileModel.IsEndDateVisible");
            editLayout.Children.Add(endDatePicker);
            editLayout.Children.Add(CreateSeparator());

            editLayout.Children.Add(CreateFieldDefView("ddIncidentType", "Incident Type",
                CreateAutoComplete("Parent.IncidentFileModel.IncidentType.AutoCompleteObjectText", "IncidentTypeList", "IncidentTypeSelectedCommand")));

            var specificField = CreateFieldDefView("ddSpecific", "Specific",
                CreateAutoComplete("Parent.IncidentFileModel.Specific.AutoCompleteObjectText", "SpecificList", "SpecificSelectedCommand"));
            specificField.SetBinding(VisualElement.IsEnabledProperty, "EnabledSpecific");
            editLayout.Children.Add(specificField);

            var categoryField = CreateFieldDefView("ddCategory", "Category",
                CreateAutoComplete("Parent.IncidentFileModel.Category.AutoCompleteObjectText", "CategoryList", "CategorySelectedCommand"));
            categoryField.SetBinding(VisualElement.IsEnabledProperty, "EnabledCategory");
            editLayout.Children.Add(categoryField);

            editLayout.Children.Add(CreateChecklistButton());

            var custom3Editor = new ExpandableEditor
            {
                Margin = GetResource<Thickness>("DefaultMargin"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            custom3Editor.SetBinding(Editor.TextProperty, "Parent.IncidentFileModel.Custom3");
            var custom3Field = CreateFieldDefView("tbCustom3", null, custom3Editor);
            custom3Field.SetBinding(FieldDefView.DefaultTextProperty, "Custom3FieldText");
            editLayout.Children.Add(custom3Field);

            var custom4Field = CreateFieldDefView("ddCustom4", null,
                CreateAutoComplete("Parent.IncidentFileModel.Custom4.AutoCompleteObjectText", "Custom4List", "Custom4SelectedCommand"));
            custom4Field.SetBinding(FieldDefView.DefaultTextProperty, "Custom4FieldText");
            editLayout.Children.Add(custom4Field);

            // Read-only layout, shown while the incident file is read-only.
            var readOnlyLayout = new StackLayout();
            readOnlyLayout.SetBinding(VisualElement.IsVisibleProperty, "Parent.IsReadOnly");

            readOnlyLayout.Children.Add(CreateFieldDefView("tbIncidentFileNumber", "Incident File #",
                CreateLabel("Parent.IncidentFileModel.IncidentFileNumber", false)));
            readOnlyLayout.Children.Add(CreateFieldDefView("tmRD", "Reported Date",
                CreateDateLabel("Parent.IncidentFileModel.ReportedDate")));
            readOnlyLayout.Children.Add(CreateFieldDefView("tmOccurred", "Date /Time Occurred",
                CreateDateLabel("Parent.IncidentFileModel.IncidentFileOccurredDate")));
            readOnlyLayout.Children.Add(CreateFieldDefView("tmEnd", "To Date",
                CreateDateLabel("Parent.IncidentFileModel.IncidentFileOccurredTillDate")));
            readOnlyLayout.Children.Add(CreateFieldDefView("tbIncidentType", "Incident Type",
                CreateLabel("Parent.IncidentFileModel.IncidentType.AutoCompleteObjectText", true)));
            readOnlyLayout.Children.Add(CreateFieldDefView("tbSpecific", "Specific",
                CreateLabel("Parent.IncidentFileModel.Specific.AutoCompleteObjectText", true)));
            readOnlyLayout.Children.Add(CreateFieldDefView("tbCategory", "Category",
                CreateLabel("Parent.IncidentFileModel.Category.AutoCompleteObjectText", true)));

            readOnlyLayout.Children.Add(CreateChecklistButton());

            var readOnlyCustom3Field = CreateFieldDefView("tbCustom3", null,
                CreateLabel("Parent.IncidentFileModel.Custom3", false));
            readOnlyCustom3Field.SetBinding(FieldDefView.DefaultTextProperty, "Custom3FieldText");
            readOnlyLayout.Children.Add(readOnlyCustom3Field);

            var readOnlyCustom4Field = CreateFieldDefView("tbCustom4", null,
                CreateLabel("Parent.IncidentFileModel.Custom4.AutoCompleteObjectText", true));
            readOnlyCustom4Field.SetBinding(FieldDefView.DefaultTextProperty, "Custom4FieldText");
            readOnlyLayout.Children.Add(readOnlyCustom4Field);

            var rootLayout = new StackLayout();
            rootLayout.Children.Add(editLayout);
            rootLayout.Children.Add(readOnlyLayout);

            Content = new ScrollView { Content = rootLayout };
        }

        /// <summary>
        /// The resource is cast directly, so a missing key or a wrong type throws while the page is
        /// being built.
        /// </summary>
        static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        static BoxView CreateSeparator()
        {
            return new BoxView { Style = GetResource<Style>("FieldSeparator") };
        }

        static FieldDefView CreateFieldDefView(string controlId, string defaultText, View content)
        {
            var fieldDefView = new FieldDefView();
            fieldDefView.SetValue(FieldDefView.ControlIdProperty, controlId);
            fieldDefView.SetValue(FieldDefView.PageIdProperty, 999);
            // A null default text leaves DefaultText unset, so the caller can bind it instead, as
            // the custom fields do with their design-field captions.
            if (defaultText != null)
                fieldDefView.SetValue(FieldDefView.DefaultTextProperty, defaultText);

            var field = new StackLayout();
            // Every field gets page id 999 and a separator below its content.
            field.Children.Add(content);
            field.Children.Add(CreateSeparator());
            fieldDefView.Field = field;
            return fieldDefView;
        }

        static Label CreateLabel(string textPath, bool hideWhenEmpty)
        {
            var label = new Label { Style = GetResource<Style>("EntryFieldLabel") };
            label.SetBinding(Label.TextProperty, textPath);
            if (hideWhenEmpty)
                label.SetBinding(VisualElement.IsVisibleProperty, new Binding(textPath, converter: GetResource<IValueConverter>("HasContent")));
            return label;
        }

        static DateTimeFormatLabel CreateDateLabel(string datePath)
        {
            var label = new DateTimeFormatLabel { Style = GetResource<Style>("EntryFieldLabel") };
            label.SetBinding(DateTimeFormatLabel.DateProperty, datePath);
            return label;
        }

        static AutoCompleteView CreateAutoComplete(string textPath, string itemsSourcePath, string selectedCommandPath)
        {
            var autoComplete = new AutoCompleteView();
            autoComplete.SetBinding(Editor.TextProperty, textPath);
            autoComplete.SetValue(AutoCompleteView.AllowToBeClearedProperty, true);
            autoComplete.SetBinding(AutoCompleteView.ItemsSourceProperty, itemsSourcePath);
            // Picks arrive through the selected-item command rather than the text binding, so the
            // page model's cascade clearing runs on each pick.
            autoComplete.SetBinding(AutoCompleteView.ItemSelectedCommandProperty, selectedCommandPath);
            return autoComplete;
        }

        static Button CreateChecklistButton()
        {
            var button = new Button();
            button.SetBinding(Button.TextProperty, "ChecklistButtonText");
            button.SetBinding(Button.CommandProperty, "ChecklistCommand");
            return button;
        }
    }
}
