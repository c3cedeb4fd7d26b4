/*
 * Finds an existing vehicle record and copies it into the current report, and sets or clears the
 * vehicle photo. A search starts from the plate, VIN or permit fields on the parent model, or from
 * a camera barcode scan, and both paths lead to ExecuteSearchVehicleCommand. That method selects a
 * single hit at once or opens a list page when there are several. The chosen vehicle goes to
 * HandleVehicleSelected, which turns it into a new record for the parent's report and group and
 * asks the parent to load its histories and save it. The vehicle model and its digital media live
 * on the parent tabbed page model, which is shared across tabs.
 */
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Plugin.Media.Abstractions;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Vehicle;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Pages.Vehicle;
using TalroNor.Mobile.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class VehicleDetailPageModel : TalroNorBasePageModel
    {
        private readonly IMasterVehicleData _masterVehicleData;
        private readonly IVehicleData _vehicleData;
        private readonly IBarcodeScanner _barcodeScanner;

        /// <summary>
        /// Cast afresh on each access from PreviousPageModel, so every member that touches the
        /// vehicle or its media needs the previous page model to implement IVehicleTabbedPageModel.
        /// </summary>
        public IVehicleTabbedPageModel Parent => (IVehicleTabbedPageModel)PreviousPageModel;
        private string _barcode = string.Empty;

        public string Barcode
        {
            get => _barcode;
            set
            {
                // Notifies only on a real change, so assigning the same text again does not
                // refresh bindings.
                if (_barcode != value)
                {
                    _barcode = value;
                    RaisePropertyChanged(nameof(Barcode));
                }
            }
        }

        public ICommand SearchVehicleCommand { get; }
        public ICommand ShowImageOptionsCommand { get; }
        public ICommand ScanBarcodeCommand { get; }

        public VehicleDetailPageModel(IMasterVehicleData masterVehicleData,
            IVehicleData vehicleData,
            IBarcodeScanner barcodeScanner)
        {
            _masterVehicleData = masterVehicleData;
            _vehicleData = vehicleData;
            _barcodeScanner = barcodeScanner;


            // The command parameter is the search mode, and ExecuteSearchVehicleCommand acts only
            // on "VIN", "Plate", "Permit" or "Barcode".
            SearchVehicleCommand = GetTapCommand<string>(async (s) =>
            {
                await ExecuteSearchVehicleCommand(s);
            });

            ShowImageOptionsCommand = GetTapCommandAsync(ExecuteShowImageOptionsCommand);

            ScanBarcodeCommand = GetTapCommandAsync(ExecuteScanBarcodeCommand);
        }


        public async Task ExecuteScanBarcodeCommand()
        {
            // The scanner needs the camera. A refusal shows an alert and ends the command before
            // any scan or search.
            var permissionSuccess = await RequestCameraPermission();

            if (!permissionSuccess)
            {
                await DisplayAlert(NotificationResources.PermissionRequired, NotificationResources.PermissionNoAccessCamera, "OK");

                return;
            }

            Analytics.TrackEvent("Vehicle Scan Barcode");

            var result = await  _barcodeScanner.Scan();

            // Stored through the property so the bound field shows the scanned code and
            // SearchVehicleByBarcode can read it back.
            Barcode = result.Text.Trim();

            // The literal "Barcode" routes the search to the barcode branch.
            await ExecuteSearchVehicleCommand("Barcode");
        }

        public async Task ExecuteShowImageOptionsCommand()
        {
            // The first callback receives the picked image. The flag is true when the parent
            // already holds non-blank image data, and the last callback clears that media.
            await DisplayDigitalMediaActionSheetAsync(image =>
            {
                if (image != null)
                {
                    // The old media is removed first so the parent ends up holding only the new
                    // photo.
                    Parent.RemoveVehicleDigitalMedia();

                    var imageArray = MediaFileToByteArray(image);

                    // Size is the raw byte count, not the base64 length. ContentType comes from
                    // the extension, so ".jpg" becomes "image/jpeg" and ".png" becomes
                    // "image/png".
                    Parent.VehicleDigitalMedia = new VehicleDigitalMedia
                    {
                        Data = Convert.ToBase64String(imageArray),
                        Size = imageArray.Length,
                        ParentId = Parent.VehicleModel.Id.ToString(),
                        FormerFilename = Path.GetFileNameWithoutExtension(image.Path),
                        Extension = Path.GetExtension(image.Path),
                        ContentType = "image/" + Path.GetExtension(image.Path).TrimStart('.').Replace("jpg", "jpeg"),
                        Title = string.Empty,
                        Detail = string.Empty
                    };

                    Parent.VehicleModel.DigitalMediaHasBeenChanged = true;
                }

                return Task.CompletedTask;
            },
            !string.IsNullOrWhiteSpace(Parent.VehicleDigitalMedia.Data), () =>
            {
                Analytics.TrackEvent("Vehicle Remove Image");

                Parent.RemoveVehicleDigitalMedia();

                return Task.CompletedTask;
            });
        }

        public async Task ExecuteSearchVehicleCommand(string search)
        {
            // Starts empty, so an unrecognised search string fails both count checks below and
            // does nothing.
            List<VehicleModel> vehicles = new List<VehicleModel>();
            
            if (search == "VIN" || search == "Plate" || search == "Permit")
            {
                vehicles = await SearchVehicleByVinOrPlateOrPermit();
            }

            if (search == "Barcode")
            {
                vehicles = await SearchVehicleByBarcode();
            }
            if (vehicles.Count == 1)
            {
                // A single hit is selected without showing a list. A null Id is passed as -1 for
                // the key.
                HandleVehicleSelected(this, new AutoCompleteObject<VehicleModel>(vehicles[0].Plate, vehicles[0].Id ?? -1, vehicles[0]));
            }
            else if (vehicles.Count > 1)
            {
                // With several hits, each one takes the parent's group id before it is listed.
                // Picking one raises the same HandleVehicleSelected handler.
                var vehicleListPage = new AutoCompleteListPage(vehicles.Select(x =>
                {
                    x.GroupId = Parent.VehicleModel.GroupId;

                    return new AutoCompleteObject<VehicleModel>(x.Plate, x.Id ?? -1, x);
                }).ToList());

                vehicleListPage.ItemTemplate = new DataTemplate(typeof(VehicleSearchResultViewCell));
                vehicleListPage.SelectItemInListEvent += HandleVehicleSelected;
                vehicleListPage.Open();
            }
        }

        public void HandleVehicleSelected(object sender, AutoCompleteObject e)
        {
            // Both callers pass an AutoCompleteObject<VehicleModel>, which this cast relies on.
            var selectedVehicle = ((AutoCompleteObject<VehicleModel>)e).Model;

            if (selectedVehicle == null)
            {
                return;
            }
            
            // The history load and the save run on a background task that is never awaited. The
            // handler returns at once, and any exception inside the task is caught there and shown as a warning.
            Task.Run(async () =>
            {
                try
                {
                // Media is fetched only when missing, and the fetch must use the original Id
                // before that Id is reset below.
                if (string.IsNullOrWhiteSpace(selectedVehicle.DigitalMedia))
                {
                    selectedVehicle.DigitalMedia = await _vehicleData.GetVehicleDigitalMedia(selectedVehicle.Id, selectedVehicle.MasterVehicleId);
                }

                if (!string.IsNullOrWhiteSpace(selectedVehicle.DigitalMedia))
                {
                    // Marks any copied photo as changed so it is treated as new media on the new
                    // record.
                    selectedVehicle.DigitalMediaHasBeenChanged = true;
                }

                // The found vehicle is reset to Id -1 with a fresh record date and the parent's
                // report and group ids, so it is saved as a new entry of the current report.
                selectedVehicle.Id = -1;
                selectedVehicle.RecordDate = DateTime.Now;
                selectedVehicle.ReportId = Parent.VehicleModel.ReportId;
                selectedVehicle.GroupId = Parent.VehicleModel.GroupId;

                DisplayLoading(LabelResources.Saving);

                // Histories are loaded by MasterVehicleId before the save.
                await Parent.LoadVehicleHistoriesFromServer(selectedVehicle.MasterVehicleId);

                await Parent.SaveSearchedVehicle(selectedVehicle);
                }
                catch (Exception)
                {
                    // Every exception ends as the same generic toast, and its details are
                    // discarded.
                    WarningToastNotification("Save Failed", 3);
                }
                finally
                {
                    // Runs even when the failure comes before DisplayLoading was called.
                    DismissLoading();
                }
            });
        }

        private async Task<List<VehicleModel>> SearchVehicleByBarcode()
        {
            List<VehicleModel> vehicles = new List<VehicleModel>();

            // A blank barcode warns and returns an empty list without calling the server.
            if (String.IsNullOrWhiteSpace(Barcode))
            {
                WarningToastNotification("Enter a Barcode", 3);

                return vehicles;
            }

            DisplayLoading("Searching...");

            try
            {
                var tempVehicles = await _vehicleData.SearchVehiclesByBarCodeAsync(Barcode.Trim());

                // A null result counts as no matches, and each CitationVehicle is converted to a
                // VehicleModel.
                vehicles = (tempVehicles ?? new List<CitationVehicle>()).Select(x => x.ToVehicleModel()).ToList();
            }
            finally
            {
                // The loading overlay is dismissed even if the search throws. The exception itself
                // is not caught here and reaches the caller.
                DismissLoading();
            }

            if (vehicles.Count == 0)
            {
                WarningToastNotification("No Results", 3);
            }
            return vehicles;
        }

        private async Task<List<VehicleModel>> SearchVehicleByVinOrPlateOrPermit()
        {
            List<VehicleModel> vehicles = new List<VehicleModel>();
            // This cap is used both to size the request and to decide when to tell the user to
            // refine the search.
            int maxRecordLimit = 30;

            // At least one of plate, VIN or permit must be non-blank. Otherwise the user is warned
            // and no request is made.
            if (String.IsNullOrWhiteSpace(Parent.VehicleModel.Plate) && 
                string.IsNullOrWhiteSpace(Parent.VehicleModel.Vin) &&
                string.IsNullOrWhiteSpace(Parent.VehicleModel.PermitNumber))
            {
                WarningToastNotification("Enter a Plate or VIN or Permit Number", 3);

                return vehicles;
            }

            DisplayLoading("Searching...");

            try
            {
                // Only the non-blank fields are set, each one trimmed.
                var searchingForVehicle = new CitationVehicle();

                if (!string.IsNullOrWhiteSpace(Parent.VehicleModel.Plate))
                {
                    searchingForVehicle.Plate = Parent.VehicleModel.Plate.Trim();
                }

                if (!string.IsNullOrWhiteSpace(Parent.VehicleModel.Vin))
                {
                    searchingForVehicle.Vin = Parent.VehicleModel.Vin.Trim();
                }

                if (!string.IsNullOrWhiteSpace(Parent.VehicleModel.PermitNumber))
                {
                    searchingForVehicle.PermitNumber = Parent.VehicleModel.PermitNumber.Trim();
                }

                // Requests maxRecordLimit + 1 records, 31 here.
                var tempVehicles = await _masterVehicleData.GetMasterVehiclesByVehicleSearchOptions(searchingForVehicle, maxRecordLimit + 1, 1);

                vehicles = (tempVehicles ?? new List<CitationVehicle>()).Select(x =>
                {
                    x.GroupId = Parent.VehicleModel.GroupId;

                    return x.ToVehicleModel();
                }).ToList();
            }
            finally
            {
                DismissLoading();
            }

            // A count of 30 or 31 shows the refine message. The list is returned as received,
            // without trimming.
            if (vehicles.Count >= maxRecordLimit)
            {
                InfoToastNotification($"Only the top {maxRecordLimit} results were returned. Please refine your search", 3);
            }
            else if (vehicles.Count == 0)
            {
                WarningToastNotification("No Results", 3);
            }
            return vehicles;
        }
    }
}
