/*
 * Builds a citation print-preview page in code. It is a scrolling column of sections whose text,
 * visibility and field labels all come from binding paths on the page's binding context, with
 * Print and Select Printer buttons fixed below the scroll area. Small static factories create the
 * section containers, labels, change buttons and field-definition controls. Styles, margins,
 * colors and converters are fetched from application resources by key, so those keys must already
 * be registered when the page is constructed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms;
using TELRETIA.Portable.Common;
using TELRETIA.Portable.DTO;
using Xamarin.Essentials;
using Xamarin.Forms;
using TalroNor.Mobile.Forms.Controls;

namespace TalroNor.Mobile.Forms.Pages
{
    [ExcludeFromCodeCoverage]
    public partial class PrintPage : BasePage
    {
        public PrintPage()
        {
            // InitializeComponent (below) builds the layout in code; named elements stay null until
            // it runs, so keep it first.
            InitializeComponent();
        }

        /// <summary>
        /// The only element kept in a field; it is assigned inside InitializeComponent, so it is
        /// null before the constructor's call completes.
        /// </summary>
        private StackLayout VehicleInfo;

        private void InitializeComponent()
        {
            Title = "Print";
            Icon = "tab_print.png";

            var contentLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Logo and organisation name
            var logoImage = new Image();
            logoImage.SetBinding(Image.SourceProperty, "Logo");
            var logoLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 120d
            };
            logoLayout.SetBinding(VisualElement.IsVisibleProperty, "HasLogo");
            logoLayout.Children.Add(logoImage);

            var companyLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            companyLayout.Children.Add(CreatePrintLabel("PrintCompanyLabel", "CitationPrintModel.OrganizationName", LayoutOptions.FillAndExpand));

            var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            headerLayout.SetBinding(VisualElement.IsVisibleProperty, "IsAllowedToPrint");
            headerLayout.Children.Add(logoLayout);
            headerLayout.Children.Add(companyLayout);
            contentLayout.Children.Add(headerLayout);

            // Group name
            var groupLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10d
            };
            groupLayout.Children.Add(CreatePrintLabel("PrintGroupLabel", "CitationPrintModel.GroupName", LayoutOptions.CenterAndExpand));
            contentLayout.Children.Add(groupLayout);

            // Custom header
            var customHeaderLayout = CreateTextLayout("CitationPrintModel.CustomHeaderText", GetResource<IValueConverter>("NullOrWhiteSpace"), "false", LayoutOptions.Fill);
            var customHeaderLabel = CreatePrintLabel("PrintLabel", "CitationPrintModel.CustomHeaderText", LayoutOptions.FillAndExpand);
            customHeaderLabel.IsVisible = true;
            customHeaderLayout.Children.Add(customHeaderLabel);
            contentLayout.Children.Add(customHeaderLayout);

            // Citation
            var citationLayout = CreateSectionLayout();
            citationLayout.Children.Add(CreateOneRowGrid("tbCitationNumber", "CitationPrintModel.ReportNumber", "Citation #", "FieldDefPageId"));
            citationLayout.Children.Add(CreateOneRowGrid("ddCitationType", "CitationPrintModel.CitationType", "Citation Type", "FieldDefPageId", GetResource<IValueConverter>("AutoCompleteObject")));
            citationLayout.Children.Add(CreateOneRowGrid("dateDateOfCitation", "CitationPrintModel.RecordDateDateFormatted", "Date", "FieldDefPageId"));
            citationLayout.Children.Add(CreateOneRowGrid("timedateOfCitation", "CitationPrintModel.RecordDateTimeFormatted", "Time", "FieldDefPageId"));
            citationLayout.Children.Add(CreateOneRowGrid("ddUserList", "CitationPrintModel.OfficerFullName", "Officer", "FieldDefPageId"));
            contentLayout.Children.Add(citationLayout);

            // Location
            var locationLayout = CreateSectionLayout();
            locationLayout.Children.Add(CreateLabelWithColon("Location1", "CitationPrintModel.LocationName", "Location", "FieldDefPageId"));
            locationLayout.Children.Add(CreateLabelWithColon("lblLocationAddress", "CitationPrintModel.LocationAddressName", "Location Address", "FieldDefPageId"));
            locationLayout.Children.Add(CreateLabelWithColon("lblSpecificLocation", "CitationPrintModel.SpecificLocationName", "Specific Location", "FieldDefPageId"));
            contentLayout.Children.Add(locationLayout);

            // Violation
            var violationLayout = CreateSectionLayout();
            violationLayout.Children.Add(CreateLabelWithColon("attViolation", "CitationPrintModel.ViolationsNamePrintPreview", "Violation", "FieldDefPageId"));
            contentLayout.Children.Add(violationLayout);

            // Notes
            var notesLayout = CreateTextLayout("Notes", GetResource<IValueConverter>("HasContent"), null, LayoutOptions.End);
            notesLayout.Children.Add(CreatePrintLabel("PrintLabel", "CitationPrintModel.Notes", LayoutOptions.FillAndExpand));
            contentLayout.Children.Add(notesLayout);

            // Amount
            var amountLayout = CreateSectionLayout();
            amountLayout.Children.Add(CreateOneRowGrid("tbAmount", "CitationPrintModel.ViolationsAmountText", "Amount", "FieldDefPageId"));
            amountLayout.Children.Add(CreateOneRowGrid("dateOverDueDate", "CitationPrintModel.PaymentDueDateFormatted", "Payment Due Date", "FieldDefPageId"));
            amountLayout.Children.Add(CreateOneRowGrid("cbIsWarning", "CitationPrintModel.IsWarningText", "Warning", "FieldDefPageId"));
            contentLayout.Children.Add(amountLayout);

            // Include violator switch
            var includeViolatorLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Include Violator in Print:",
                TextColor = GetResource<Color>("MelberelGrayColor"),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            var includeViolatorSwitch = new Switch
            {
                Margin = new Thickness(0d),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            includeViolatorSwitch.SetBinding(Switch.IsToggledProperty, "IncludeContactInPrint");

            var includeViolatorRow = new StackLayout
            {
                Margin = new Thickness(0d, 20d, 0d, 0d),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            includeViolatorRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("CitationPrintModel.Contacts.Count", converter: GetResource<IValueConverter>("IsBiggerThanZero")));
            includeViolatorRow.Children.Add(includeViolatorLabel);
            includeViolatorRow.Children.Add(includeViolatorSwitch);

            var includeViolatorLayout = CreateSectionLayout();
            includeViolatorLayout.SetBinding(VisualElement.IsVisibleProperty, "IsAllowedToPrint");
            includeViolatorLayout.Children.Add(includeViolatorRow);
            contentLayout.Children.Add(includeViolatorLayout);

            // Violator
            var violatorLayout = CreateSectionLayout();
            violatorLayout.SetBinding(VisualElement.IsVisibleProperty, "IncludeContactInPrint");
            violatorLayout.Children.Add(CreateChangeButton("SelectViolatorCommand", "CitationPrintModel.Contacts.Count", "Change Violator"));
            violatorLayout.Children.Add(CreateOneRowGrid("lblContactName", "CitationPrintModel.ViolatorToPrintName", "Name", "FieldDefContactPageId"));
            violatorLayout.Children.Add(CreateOneRowGrid("dateDOB", "CitationPrintModel.ViolatorToPrintDateOfBirth", "Date Of Birth", "FieldDefContactPageId"));
            violatorLayout.Children.Add(CreateOneRowGrid("tbDriversLicense", "CitationPrintModel.ViolatorToPrintDriversLicense", "Drivers License", "FieldDefContactPageId"));
            violatorLayout.Children.Add(CreateOneRowGrid("lblAddress", "CitationPrintModel.ViolatorToPrintAddress", "Address", "FieldDefContactPageId"));
            contentLayout.Children.Add(violatorLayout);

            // Vehicle
            VehicleInfo = CreateSectionLayout();
            VehicleInfo.StyleId = "VehicleInfo";
            VehicleInfo.SetBinding(VisualElement.IsVisibleProperty, "IsAllowedToPrint");
            VehicleInfo.Children.Add(CreateChangeButton("SelectVehicleCommand", "CitationPrintModel.Vehicles.Count", "Change Vehicle"));
            VehicleInfo.Children.Add(CreateOneRowGrid("ddPlateType", "CitationPrintModel.VehicleToPrintPlateTypeName", "Plate Type", "FieldDefVehiclePageId"));
            VehicleInfo.Children.Add(CreateOneRowGrid("tbPlate", "CitationPrintModel.VehicleToPrintLicensePlate", "Plate Number", "FieldDefVehiclePageId"));
            VehicleInfo.Children.Add(CreateOneRowGrid("tbPlateIssuer", "CitationPrintModel.VehicleToPrintLicenseState", "Plate State", "FieldDefVehiclePageId"));
            VehicleInfo.Children.Add(CreateOneRowGrid("tbVIN", "CitationPrintModel.VehicleToPrintVin", "VIN", "FieldDefVehiclePageId"));
            VehicleInfo.Children.Add(CreateOneRowGrid("ddVehicleMake", "CitationPrintModel.VehicleToPrintMake", "Vehicle Make", "FieldDefVehiclePageId"));
            VehicleInfo.Children.Add(CreateOneRowGrid("tbVehicleModel", "CitationPrintModel.VehicleToPrintModel", "Vehicle Model", "FieldDefVehiclePageId"));
            VehicleInfo.Children.Add(CreateOneRowGrid("ddVehicleColor", "CitationPrintModel.VehicleToPrintColor", "Vehicle Color", "FieldDefVehiclePageId"));
            contentLayout.Children.Add(VehicleInfo);

            contentLayout.Children.Add(CreateLabelWithColon("txtPermitNo", "CitationPrintModel.VehicleToPrintPermitNumbers", "Permit Number", "FieldDefVehiclePageId"));

            // Formulas
            var formulasLayout = CreateTextLayout("HasCitationPrintFormulasText", GetResource<IValueConverter>("NullOrWhiteSpace"), "false", LayoutOptions.End);
            formulasLayout.Children.Add(CreatePrintLabel("PrintLabel", "CitationPrintModel.CitationPrintFormulasText", LayoutOptions.FillAndExpand));
            contentLayout.Children.Add(formulasLayout);

            // Custom footer
            var footerLayout = CreateTextLayout("CitationPrintModel.CustomFooterText", GetResource<IValueConverter>("NullOrWhiteSpace"), "false", LayoutOptions.End);
            footerLayout.Children.Add(CreatePrintLabel("PrintLabel", "CitationPrintModel.CustomFooterText", LayoutOptions.FillAndExpand));
            contentLayout.Children.Add(footerLayout);

            contentLayout.Children.Add(new Label { HeightRequest = 20d, Text = "\n" });

            var scrollView = new ScrollView
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = contentLayout
            };

            // Buttons
            var printButton = new Button
            {
                Style = GetResource<Style>("PrimaryButton"),
                Text = "Print"
            };
            printButton.SetBinding(Button.CommandProperty, "PrintCommand");
            printButton.SetBinding(VisualElement.IsEnabledProperty, "IsAllowedToPrint");

            var selectPrinterButton = new Button
            {
                Style = GetResource<Style>("DefaultEnabledButton"),
                Text = "Select Printer"
            };
            selectPrinterButton.SetBinding(Button.CommandProperty, "SelectPrinterCommand");
            selectPrinterButton.SetBinding(VisualElement.IsEnabledProperty, "IsAllowedToPrint");

            var buttonsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End
            };
            buttonsLayout.Children.Add(printButton);
            buttonsLayout.Children.Add(selectPrinterButton);

            var rootLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootLayout.Children.Add(scrollView);
            rootLayout.Children.Add(buttonsLayout);

            Content = rootLayout;
        }

        private static T GetResource<T>(string key)
        {
            // The dictionary lookup plus cast fails at runtime if a key is missing or holds
            // another type, which would stop the page from being built.
            return (T)Application.Current.Resources[key];
        }

        private static StackLayout CreateSectionLayout()
        {
            return new StackLayout
            {
                Margin = GetResource<Thickness>("DefaultMargin"),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.End
            };
        }

        private static StackLayout CreateTextLayout(string visibilityPath, IValueConverter converter, object converterParameter, LayoutOptions verticalOptions)
        {
            var layout = new StackLayout
            {
                Margin = GetResource<Thickness>("DefaultMargin"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Fill without expand is the default vertical option, so passing LayoutOptions.Fill
            // (as the custom header does) leaves the default in place, while End (notes, formulas,
            // footer) is applied.
            if (verticalOptions.Alignment != LayoutAlignment.Fill || verticalOptions.Expands)
            {
                layout.VerticalOptions = verticalOptions;
            }
            // The converter parameter is passed through unchanged: "false" for the header,
            // formulas and footer, and null for notes.
            layout.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath, converter: converter, converterParameter: converterParameter));
            return layout;
        }

        private static Label CreatePrintLabel(string styleKey, string textPath, LayoutOptions horizontalOptions)
        {
            var label = new Label
            {
                HorizontalOptions = horizontalOptions,
                LineBreakMode = LineBreakMode.WordWrap,
                Style = GetResource<Style>(styleKey)
            };
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        private static Button CreateChangeButton(string commandPath, string countPath, string text)
        {
            var button = new Button { Text = text };
            button.SetBinding(Button.CommandProperty, commandPath);
            // Visibility is derived from the list count at countPath through the IsBiggerThan
            // converter with parameter "1".
            button.SetBinding(VisualElement.IsVisibleProperty, new Binding(countPath, converter: GetResource<IValueConverter>("IsBiggerThan"), converterParameter: "1"));
            return button;
        }

        private static FieldDefOneRowGrid CreateOneRowGrid(string controlId, string dataValuePath, string defaultText, string pageIdPath, IValueConverter converter = null)
        {
            var grid = new FieldDefOneRowGrid();
            grid.SetValue(FieldDefOneRowGrid.ControlIdProperty, controlId);
            // Only the citation-type row supplies a converter; for every other row it stays null
            // and the value binds as is.
            grid.SetBinding(FieldDefOneRowGrid.DataValueProperty, new Binding(dataValuePath, converter: converter));
            grid.SetValue(FieldDefOneRowGrid.DefaultTextProperty, defaultText);
            // Every field control binds the same group id path, so a group change relabels all
            // rows together.
            grid.SetBinding(FieldDefOneRowGrid.GroupIdProperty, "CitationPrintModel.GroupId");
            grid.SetBinding(FieldDefOneRowGrid.PageIdProperty, pageIdPath);
            return grid;
        }

        private static FieldDefLabelWithColon CreateLabelWithColon(string controlId, string dataValuePath, string defaultText, string pageIdPath)
        {
            var label = new FieldDefLabelWithColon();
            label.SetValue(FieldDefLabelWithColon.ControlIdProperty, controlId);
            // Unlike CreateOneRowGrid, this takes no converter and binds the value path directly.
            label.SetBinding(FieldDefLabelWithColon.DataValueProperty, dataValuePath);
            label.SetValue(FieldDefLabelWithColon.DefaultTextProperty, defaultText);
            label.SetBinding(FieldDefLabelWithColon.GroupIdProperty, "CitationPrintModel.GroupId");
            label.SetBinding(FieldDefLabelWithColon.PageIdProperty, pageIdPath);
            return label;
        }
    }
}
