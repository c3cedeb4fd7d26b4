/*
 * Builds the participant detail page in code: a scroll view holding an edit stack and a read-only
 * stack, one of which is shown depending on IsReadOnly in the binding context. Inside the edit
 * stack, the person and property sections each switch between entry and label forms through
 * IsPersonReadOnly and IsPropertyReadOnly, with the "Negate" converter giving the inverse
 * visibility. Every field goes through CreateFieldDefView, which tags it with a control id and the
 * shared PageId and adds a separator below it. Styles and converters are looked up in
 * Application.Current.Resources, so those keys must be registered before the page is built.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Controls.iTrak;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    public partial class IncidentFileParticipantDetailPage : BasePage
    {
        /// <summary>
        /// Stamped onto every field and switch so each control is identified by this page id
        /// together with its control id.
        /// </summary>
        private const int PageId = 999;

        /// <summary>
        /// Both stacks are always built, and only their visibility changes through bindings. The
        /// participant id appears as both an entry and a label, and model flags choose which one
        /// shows.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Participant";
            SetBinding(global::Common.Mobile.Forms.Pages.BasePage.ToolbarItemsListProperty, new Binding("ToolBarItemList"));
            NavigationPage.SetHasBackButton(this, false);

            var negate = GetResource<IValueConverter>("Negate");

            // Editable part of the page
            var personEditLayout = new StackLayout();
            personEditLayout.SetBinding(IsVisibleProperty, new Binding("IsPersonReadOnly", converter: negate));

            personEditLayout.Children.Add(CreateFieldDefView("tbFirstName", "First Name", CreateEntry("IncidentFileParticipantModel.FirstName")));
            personEditLayout.Children.Add(CreateFieldDefView("tbMiddleName", "Middle Name", CreateEntry("IncidentFileParticipantModel.MiddleName")));

            var lastNameEdit = CreateFieldDefView("tbLastName", "Last Name", CreateEntry("IncidentFileParticipantModel.LastName"));
            lastNameEdit.HorizontalOptions = LayoutOptions.FillAndExpand;
            personEditLayout.Children.Add(lastNameEdit);

            var propertyEditLayout = new StackLayout();
            propertyEditLayout.SetBinding(IsVisibleProperty, new Binding("IsPropertyReadOnly", converter: negate));
            var propertyAutoComplete = CreateAutoComplete(
                "IncidentFileParticipantModel.Property.AutoCompleteObjectText",
                "PropertyList",
                "PropertySelectedCommand");
            propertyAutoComplete.SetBinding(AutoCompleteView.AllowToBeClearedProperty, "AllowPropertyToBeCleared");
            propertyEditLayout.Children.Add(CreateFieldDefView("ddProperty", "Property", propertyAutoComplete));

            var propertyReadOnlyLayout = new StackLayout();
            propertyReadOnlyLayout.SetBinding(IsVisibleProperty, "IsPropertyReadOnly");
            var propertyLabel = new Label { Style = GetResource<Style>("EntryFieldLabel") };
            propertyLabel.SetBinding(Label.TextProperty, new Binding(
                "IncidentFileParticipantModel.Property.AutoCompleteObjectText",
                converter: GetResource<IValueConverter>("Replace"),
                converterParameter: " - Select -"));
            propertyReadOnlyLayout.Children.Add(CreateFieldDefView("ddProperty", "Property", propertyLabel));

            var participantIdEdit = CreateFieldDefView("tbParticipantId", CreateEntry("IncidentFileParticipantModel.ParticipantId"));
            participantIdEdit.SetBinding(FieldDefView.DefaultTextProperty, "IncidentFileParticipantModel.ParticipantIdLabelText");
            participantIdEdit.SetBinding(IsVisibleProperty, "IncidentFileParticipantModel.IsParticipantIdEntryVisible");
            personEditLayout.Children.Add(participantIdEdit);

            var participantIdLabel = CreateFieldDefView("lbParticipantId", CreateLabel("IncidentFileParticipantModel.ParticipantId"));
            participantIdLabel.SetBinding(FieldDefView.DefaultTextProperty, "IncidentFileParticipantModel.ParticipantIdLabelText");
            participantIdLabel.SetBinding(IsVisibleProperty, "IncidentFileParticipantModel.IsParticipantIdLabelVisible");
            personEditLayout.Children.Add(participantIdLabel);

            var globalEditSwitch = CreateGlobalSwitch();
            globalEditSwitch.SetBinding(IsEnabledProperty, new Binding("IsGlobalReadOnly", converter: negate));
            personEditLayout.Children.Add(globalEditSwitch);
            personEditLayout.Children.Add(CreateSeparator());

            var personReadOnlyLayout = new StackLayout();
            personReadOnlyLayout.SetBinding(IsVisibleProperty, "IsPersonReadOnly");
            AddReadOnlyPersonFields(personReadOnlyLayout);

            var editLayout = new StackLayout();
            editLayout.SetBinding(IsVisibleProperty, new Binding("IsReadOnly", converter: negate));
            editLayout.Children.Add(personEditLayout);
            editLayout.Children.Add(personReadOnlyLayout);
            editLayout.Children.Add(propertyEditLayout);
            editLayout.Children.Add(propertyReadOnlyLayout);
            editLayout.Children.Add(CreateFieldDefView("ddPrimaryRole", "Primary Role", CreateAutoComplete(
                "IncidentFileParticipantModel.PrimaryRole.AutoCompleteObjectText",
                "PrimaryRoleList",
                "PrimaryRoleSelectedCommand")));
            editLayout.Children.Add(CreateFieldDefView("ddSecondaryRole", "Secondary Role", CreateAutoComplete(
                "IncidentFileParticipantModel.SecondaryRole.AutoCompleteObjectText",
                "SecondaryRoleList",
                "SecondaryRoleSelectedCommand")));

            // Read-only part of the page
            var readOnlyLayout = new StackLayout();
            readOnlyLayout.SetBinding(IsVisibleProperty, "IsReadOnly");
            AddReadOnlyPersonFields(readOnlyLayout);
            readOnlyLayout.Children.Add(CreateFieldDefView("lbPrimaryRole", "Primary Role", CreateLabel("IncidentFileParticipantModel.PrimaryRole.AutoCompleteObjectText")));

            var secondaryRoleLabel = CreateLabel("IncidentFileParticipantModel.SecondaryRole.AutoCompleteObjectText");
            secondaryRoleLabel.SetBinding(IsVisibleProperty, new Binding(
                "IncidentFileParticipantModel.SecondaryRole.AutoCompleteObjectText",
                converter: GetResource<IValueConverter>("HasContent")));
            readOnlyLayout.Children.Add(CreateFieldDefView("lbSecondaryRole", "Secondary Role", secondaryRoleLabel));

            var rootLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            rootLayout.Children.Add(editLayout);
            rootLayout.Children.Add(readOnlyLayout);

            Content = new ScrollView { Content = rootLayout };
        }

        /// <summary>
        /// Called once for each of two parents, so every call creates new controls, because a view
        /// can have only one parent.
        /// </summary>
        private static void AddReadOnlyPersonFields(StackLayout layout)
        {
            layout.Children.Add(CreateFieldDefView("lbFirstName", "First Name", CreateLabel("IncidentFileParticipantModel.FirstName")));

            var lastNameRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            lastNameRow.Children.Add(CreateLabel("IncidentFileParticipantModel.LastName"));
            var lastName = CreateFieldDefView("lbLastName", "Last Name", lastNameRow);
            lastName.HorizontalOptions = LayoutOptions.FillAndExpand;
            layout.Children.Add(lastName);

            var participantId = CreateFieldDefView("lbParticipantId", CreateLabel("IncidentFileParticipantModel.ParticipantId"));
            participantId.SetBinding(FieldDefView.DefaultTextProperty, "IncidentFileParticipantModel.ParticipantIdLabelText");
            layout.Children.Add(participantId);

            var globalSwitch = CreateGlobalSwitch();
            // Disabled here regardless of state, while the editable switch's enabled state is
            // bound to the inverse of IsGlobalReadOnly.
            globalSwitch.IsEnabled = false;
            layout.Children.Add(globalSwitch);
            layout.Children.Add(CreateSeparator());
        }

        /// <summary>
        /// Fixes the caption. Participant id fields use the other overload and bind DefaultText to
        /// ParticipantIdLabelText instead.
        /// </summary>
        private static FieldDefView CreateFieldDefView(string controlId, string defaultText, View input)
        {
            var fieldDefView = CreateFieldDefView(controlId, input);
            fieldDefView.SetValue(FieldDefView.DefaultTextProperty, defaultText);
            return fieldDefView;
        }

        private static FieldDefView CreateFieldDefView(string controlId, View input)
        {
            var fieldDefView = new FieldDefView();
            fieldDefView.SetValue(FieldDefView.ControlIdProperty, controlId);
            fieldDefView.SetValue(FieldDefView.PageIdProperty, PageId);

            var field = new StackLayout();
            field.Children.Add(input);
            field.Children.Add(CreateSeparator());
            fieldDefView.Field = field;
            return fieldDefView;
        }

        private static FieldDefSwitch CreateGlobalSwitch()
        {
            var globalSwitch = new FieldDefSwitch();
            globalSwitch.SetBinding(FieldDefSwitch.IsToggledProperty, "IncidentFileParticipantModel.IsGlobal");
            globalSwitch.SetValue(FieldDefSwitch.ControlIdProperty, "cbIsGlobal");
            globalSwitch.SetValue(FieldDefSwitch.PageIdProperty, PageId);
            globalSwitch.SetValue(FieldDefSwitch.DefaultTextProperty, "Make Record Global");
            return globalSwitch;
        }

        private static Entry CreateEntry(string path)
        {
            // The 50-character cap applies to every entry built here, including names and
            // participant id.
            var entry = new Entry { MaxLength = 50 };
            entry.SetBinding(Entry.TextProperty, path);
            return entry;
        }

        private static Label CreateLabel(string path)
        {
            var label = new Label { Style = GetResource<Style>("EntryFieldLabel") };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private static AutoCompleteView CreateAutoComplete(string textPath, string itemsPath, string commandPath)
        {
            var autoComplete = new AutoCompleteView();
            autoComplete.SetBinding(Editor.TextProperty, textPath);
            autoComplete.SetBinding(AutoCompleteView.ItemsSourceProperty, itemsPath);
            autoComplete.SetBinding(AutoCompleteView.ItemSelectedCommandProperty, commandPath);
            return autoComplete;
        }

        private static BoxView CreateSeparator()
        {
            return new BoxView { Style = GetResource<Style>("FieldSeparator") };
        }

        private static T GetResource<T>(string key)
        {
            // A missing key makes the dictionary lookup throw, and a value of another type makes
            // the cast fail.
            return (T)Application.Current.Resources[key];
        }
    }
}
