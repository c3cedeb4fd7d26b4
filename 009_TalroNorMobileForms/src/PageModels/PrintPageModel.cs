/*
 * Builds and prints the ticket for the citation held by the parent tabbed page. Refresh asks the
 * factory for a print model from the parent's citation and derives from it whether contacts are
 * included and whether printing is allowed. Init runs it once and again whenever the parent
 * reports a model change or selects this tab. Printing refreshes again, makes sure a Bluetooth
 * printer id is stored, then hands the printer three arrays that line up index by index: the info
 * strings from the print model, a caption per PrintFields entry and a visibility flag per entry.
 * The violator and vehicle pickers copy one contact's or vehicle's values onto the current print
 * model.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Utilities;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The print tab of a citation: a preview of the ticket built from the saved citation, the
    /// violator and vehicle to print, the Bluetooth printer to use, and the print itself.
    /// </summary>
    public class PrintPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// One entry per line of CitationPrintModel.GetPrintString, in the same order: the field
        /// whose caption and visibility the line takes, and on which field-definition page.
        /// </summary>
        private static readonly (string ControlId, string DefaultText, PrintSection Section)[] PrintFields =
        {
            (null, string.Empty, PrintSection.Citation),
            (null, string.Empty, PrintSection.Citation),
            ("tbCitationNumber", "Citation #", PrintSection.Citation),
            ("ddCitationType", "Citation Type", PrintSection.Citation),
            ("dateDateOfCitation", "Date", PrintSection.Citation),
            ("timedateOfCitation", "Time", PrintSection.Citation),
            ("ddUserList", "Officer", PrintSection.Citation),
            ("Location1", "Location", PrintSection.Citation),
            ("lblLocationAddress", "Location Address", PrintSection.Citation),
            ("lblSpecificLocation", "Specific Location", PrintSection.Citation),
            ("attViolation", "Violation", PrintSection.Citation),
            ("tbAmount", "Amount", PrintSection.Citation),
            ("dateOverDueDate", "Payment Due Date", PrintSection.Citation),
            ("cbIsWarning", "Warning", PrintSection.Citation),
            (null, string.Empty, PrintSection.Citation),
            ("lblContactName", "Name", PrintSection.Contact),
            ("dateDOB", "Date Of Birth", PrintSection.Contact),
            ("tbDriversLicense", "Drivers License", PrintSection.Contact),
            ("lblAddress", "Address", PrintSection.Contact),
            ("ddPlateType", "Plate Type", PrintSection.Vehicle),
            ("tbPlate", "Plate Number", PrintSection.Vehicle),
            ("tbPlateIssuer", "Plate State", PrintSection.Vehicle),
            ("tbVIN", "VIN", PrintSection.Vehicle),
            ("ddVehicleMake", "Vehicle Make", PrintSection.Vehicle),
            ("tbVehicleModel", "Vehicle Model", PrintSection.Vehicle),
            ("ddVehicleColor", "Vehicle Color", PrintSection.Vehicle),
            ("Notes", "Notes", PrintSection.Citation),
            ("txtPermitNo", "Permit Number", PrintSection.Vehicle)
        };

        /// <summary>
        /// Chooses, through PageIdOf, which field-definition page an entry's caption and visibility
        /// are read from; the order of PrintFields, not this enum, sets where a line prints.
        /// </summary>
        private enum PrintSection
        {
            Citation,
            Contact,
            Vehicle
        }

        private readonly ICitationPrintModelFactory _citationPrintModelFactory;
        private readonly IDigitalMediaData _digitalMediaData;
        private readonly IBluetoothPrinter _bluetoothPrinter;

        /// <summary>
        /// Replaced by a new instance on each Refresh; the violator and vehicle pickers write into
        /// whichever instance is current at the time.
        /// </summary>
        private CitationPrintModel _citationPrintModel;
        private ImageSource _logo;
        private bool _hasLogo;
        private bool _isAllowedToPrint;
        private bool _includeContactInPrint;

        /// <summary>
        /// A direct cast: it throws when the previous page model is another type, and Init and
        /// Refresh use it without a null check, so Init must run only once this page sits under a
        /// citation tabbed page.
        /// </summary>
        public CitationTabbedPageModel Parent => (CitationTabbedPageModel)PreviousPageModel;

        public CitationPrintModel CitationPrintModel
        {
            get => _citationPrintModel;
            set
            {
                _citationPrintModel = value;
                RaisePropertyChanged();
                // HasCitationPrintFormulasText is computed from this model and has no setter, so
                // bindings to it are told here.
                RaisePropertyChanged(nameof(HasCitationPrintFormulasText));
            }
        }

        /// <summary>
        /// Despite its name it holds the formulas text itself, or null when no print model was
        /// built.
        /// </summary>
        public string HasCitationPrintFormulasText => CitationPrintModel?.CitationPrintFormulasText;

        public ImageSource Logo
        {
            get => _logo;
            set
            {
                _logo = value;
                RaisePropertyChanged();
            }
        }

        public bool HasLogo
        {
            get => _hasLogo;
            set
            {
                if (_hasLogo != value)
                {
                    _hasLogo = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Only a citation with nothing left unsaved, whose ticket could be built, is printed, so the
        /// ticket matches the record.
        /// </summary>
        public bool IsAllowedToPrint
        {
            get => _isAllowedToPrint;
            set
            {
                if (_isAllowedToPrint != value)
                {
                    _isAllowedToPrint = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set on each Refresh from the rebuilt model; IsPrinted keeps or drops every
        /// Contact-section line by it, and the printer receives it as well.
        /// </summary>
        public bool IncludeContactInPrint
        {
            get => _includeContactInPrint;
            set
            {
                if (_includeContactInPrint != value)
                {
                    _includeContactInPrint = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Exposed for binding and used by PageIdOf to map each PrintSection to its page.
        /// </summary>
        public int FieldDefPageId => (int)FieldDefPageEnum.Page.CitationReportMain;
        public int FieldDefContactPageId => (int)FieldDefPageEnum.Page.EntityContactSingle;
        public int FieldDefVehiclePageId => (int)FieldDefPageEnum.Page.VehicleSingle;

        public ICommand PrintCommand { get; }
        public ICommand SelectPrinterCommand { get; }
        public ICommand SelectViolatorCommand { get; }
        public ICommand SelectVehicleCommand { get; }

        public PrintPageModel(ICitationPrintModelFactory citationPrintModelFactory, IDigitalMediaData digitalMediaData, IBluetoothPrinter bluetoothPrinter)
        {
            _citationPrintModelFactory = citationPrintModelFactory;
            _digitalMediaData = digitalMediaData;
            _bluetoothPrinter = bluetoothPrinter;

            PrintCommand = GetTapCommandAsync(ExecutePrintCommand);
            SelectPrinterCommand = GetTapCommandAsync(ExecuteSelectPrinterCommand);
            SelectViolatorCommand = GetTapCommandAsync(ExecuteSelectViolatorCommand);
            SelectVehicleCommand = GetTapCommandAsync(ExecuteSelectVehicleCommand);
        }

        public void Init()
        {
            // LoadLogo runs once per Init; Refresh runs here and then through the handlers below.
            LoadLogo();
            Refresh();

            // The preview is rebuilt each time this tab is chosen and after each save.
            Parent.ReportModelChanged += (sender, e) => Refresh();
            ((INotifyPropertyChanged)Parent).PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Parent.SelectedTab) && Parent.SelectedTab == CurrentPage)
                {
                    Refresh();
                }
            };
        }

        public void Refresh()
        {
            // With no citation yet, the previous preview and flags stay as they were.
            if (Parent.CitationModel == null)
            {
                return;
            }

            CitationPrintModel = _citationPrintModelFactory.Create(Parent.CitationModel);
            // A null model compares as false, so no model and no contacts both leave contacts out:
            // a Contacts.Count of 0 gives false, 2 gives true.
            IncludeContactInPrint = CitationPrintModel?.Contacts.Count > 0;
            // Any unsaved edit on the parent blocks printing until the citation is saved and this
            // runs again.
            IsAllowedToPrint = CitationPrintModel != null && !Parent.HasChanges();
        }

        private void LoadLogo()
        {
            var logo = _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentId("-1", -1, (int)ItemType.CitationPrintLogo);
            // No record, or a record with blank data, means no logo, and Logo keeps whatever it
            // held.
            HasLogo = !string.IsNullOrWhiteSpace(logo?.DigitalMediaData);
            if (HasLogo)
            {
                // Decoded once; the stream factory hands out a fresh MemoryStream over the same
                // bytes on each call, so the image source can read it more than once.
                var bytes = Convert.FromBase64String(logo.DigitalMediaData);
                Logo = ImageSource.FromStream(() => new MemoryStream(bytes));
            }
        }

        /// <summary>
        /// Prints on the Bluetooth printer chosen before; without one, the user is asked to choose.
        /// </summary>
        public async Task ExecutePrintCommand()
        {
            Analytics.TrackEvent("Citation Print Tapped");

            // Rebuilt right before printing so the permission check and the printed values reflect
            // the current saved citation.
            Refresh();
            if (!IsAllowedToPrint)
            {
                // A null model means the factory could not build the ticket; the only other way to
                // get here is unsaved changes.
                WarningToastNotification(CitationPrintModel == null ? "The citation could not be prepared for printing" : "Save the citation before printing it", 3);
                return;
            }

            // Loaded again so a printer stored since the last load is seen.
            ApplicationSettings.Load();
            if (string.IsNullOrWhiteSpace(ApplicationSettings.BluetoothPrinterId))
            {
                // The picker saves its choice to the settings, so they are loaded again; if the
                // user cancelled, the id is still blank and printing stops without a message.
                await ExecuteSelectPrinterCommand();
                ApplicationSettings.Load();
                if (string.IsNullOrWhiteSpace(ApplicationSettings.BluetoothPrinterId))
                {
                    return;
                }
            }

            var info = CitationPrintModel.GetPrintStringZebra();
            var groupId = CitationPrintModel.GroupId;
            // Entries without a ControlId print their DefaultText, which is blank; the rest take
            // the caption configured for the citation's group, falling back to DefaultText when
            // the config or its Name is missing.
            var labels = PrintFields.Select(f => f.ControlId == null
                ? f.DefaultText
                : FieldDefFieldData.GetMobileFieldConfigByIdFromCache(f.ControlId, PageIdOf(f.Section), groupId, f.DefaultText)?.Name ?? f.DefaultText).ToArray();
            // Built over the same indexes as labels, so labels[i], visible[i] and info[i] all
            // describe one printed line.
            var visible = PrintFields.Select((f, i) => IsPrinted(f, i, groupId, info)).ToArray();

            var printed = await _bluetoothPrinter.HandlePrintDynamicButtonClick(labels, info, visible,
                CitationPrintModel.CustomHeaderText, CitationPrintModel.CustomFooterText, IncludeContactInPrint);

            if (printed)
            {
                SuccessToastNotification("Citation printed");
            }
            else
            {
                ErrorToastNotification("The citation could not be printed. Check the printer and try again.");
            }
        }

        /// <summary>
        /// The paired Bluetooth devices are offered by name; the choice is kept in the settings.
        /// </summary>
        public async Task ExecuteSelectPrinterCommand()
        {
            // Keys are the device names shown to the user, values the addresses stored as the
            // printer id; a null or empty list stops here with a warning.
            var devices = _bluetoothPrinter.GetBluetoothDevicesList();
            if (devices == null || devices.Count == 0)
            {
                WarningToastNotification("No paired Bluetooth printer was found", 3);
                return;
            }

            var choice = await DisplayActionSheet("Select Printer", "Cancel", null, devices.Keys.ToArray());
            // Only a choice found among the device names is stored; anything else leaves the saved
            // printer untouched.
            if (choice != null && devices.TryGetValue(choice, out var address))
            {
                // Loaded first so the save writes the current stored settings with only the
                // printer id changed.
                ApplicationSettings.Load();
                ApplicationSettings.BluetoothPrinterId = address;
                ApplicationSettings.Save();
                InfoToastNotification($"Printer {choice} selected");
            }
        }

        private async Task ExecuteSelectViolatorCommand()
        {
            var contacts = CitationPrintModel.Contacts.ToList();
            // Numbered so that contacts with the same name stay distinct and IndexOf maps the
            // choice back: two identical names become "1. …" and "2. …", giving indexes 0 and 1.
            var names = contacts.Select((c, i) => $"{i + 1}. {c.FirstName} {c.LastName}").ToArray();
            var choice = await DisplayActionSheet("Select Violator", "Cancel", null, names);
            var index = Array.IndexOf(names, choice);
            // Every entry starts with a number, so Cancel's text or a null from dismissing matches
            // none, IndexOf gives -1 and nothing changes.
            if (index < 0)
            {
                return;
            }

            var contact = contacts[index];
            CitationPrintModel.ViolatorToPrintName = $"{contact.FirstName} {contact.LastName}";
            CitationPrintModel.ViolatorToPrintFirstName = contact.FirstName;
            CitationPrintModel.ViolatorToPrintMiddleName = contact.MiddleName;
            CitationPrintModel.ViolatorToPrintLastName = contact.LastName;
            // The date of birth is copied as a short date string only when set; otherwise the
            // printed value is cleared to null.
            CitationPrintModel.ViolatorToPrintDateOfBirth = contact.DateOfBirth.IsDateOfBirthSet() ? contact.DateOfBirth.ToString("d") : null;
            CitationPrintModel.ViolatorToPrintDriversLicense = contact.DriversLicense;
            // Takes the address with the greatest RecordDateString, compared as strings; it
            // becomes null when the contact has no addresses, and is formatted by the citation's
            // address layout.
            CitationPrintModel.ViolatorToPrintAddress = contact.Addresses.OrderByDescending(x => x.RecordDateString).FirstOrDefault()?.AddressText(Parent.CitationModel.IsMultipleFieldAddress);
        }

        private async Task ExecuteSelectVehicleCommand()
        {
            var vehicles = CitationPrintModel.Vehicles.ToList();
            // Numbered as in the violator list, so two vehicles with the same plate stay separate
            // entries.
            var plates = vehicles.Select((v, i) => $"{i + 1}. {v.Plate}").ToArray();
            var choice = await DisplayActionSheet("Select Vehicle", "Cancel", null, plates);
            var index = Array.IndexOf(plates, choice);
            if (index < 0)
            {
                return;
            }

            var vehicle = vehicles[index];
            // Lookup values are printed by their AutoCompleteObjectText and become null when the
            // lookup is unset.
            CitationPrintModel.VehicleToPrintPlateTypeName = vehicle.PlateType?.AutoCompleteObjectText;
            CitationPrintModel.VehicleToPrintLicensePlate = vehicle.Plate;
            CitationPrintModel.VehicleToPrintLicenseState = vehicle.PlateState;
            CitationPrintModel.VehicleToPrintVin = vehicle.Vin;
            CitationPrintModel.VehicleToPrintMake = vehicle.VehicleMake?.AutoCompleteObjectText;
            CitationPrintModel.VehicleToPrintStyle = vehicle.VehicleStyle?.AutoCompleteObjectText;
            CitationPrintModel.VehicleToPrintColor = vehicle.VehicleColor?.AutoCompleteObjectText;
            CitationPrintModel.VehicleToPrintModel = vehicle.Model;
            CitationPrintModel.VehicleToPrintPermitNumbers = vehicle.PermitNumbersCache;
        }

        /// <summary>
        /// Contact lines use the contact page, Vehicle lines the vehicle page, and every other line
        /// the citation report page.
        /// </summary>
        private int PageIdOf(PrintSection section)
        {
            return section == PrintSection.Contact ? FieldDefContactPageId
                : section == PrintSection.Vehicle ? FieldDefVehiclePageId
                : FieldDefPageId;
        }

        /// <summary>
        /// A line prints when its field is configured visible; the violator's lines only when the
        /// violator is included, and the payment formulas only when there are any.
        /// </summary>
        private bool IsPrinted((string ControlId, string DefaultText, PrintSection Section) field, int index, int groupId, string[] info)
        {
            // Checked before the ControlId so the whole contact block drops out when contacts are
            // excluded, whatever its field config says.
            if (field.Section == PrintSection.Contact && !IncludeContactInPrint)
            {
                return false;
            }

            if (field.ControlId == null)
            {
                // The first two blank entries always print; the third, at index 14, prints only
                // when its info string has text, so info is read only at that index.
                return index < 2 || !string.IsNullOrWhiteSpace(info[index]);
            }

            // A field with no cached config counts as visible.
            return FieldDefFieldData.GetMobileFieldConfigByIdFromCache(field.ControlId, PageIdOf(field.Section), groupId, field.DefaultText)?.IsVisible ?? true;
        }
    }
}
