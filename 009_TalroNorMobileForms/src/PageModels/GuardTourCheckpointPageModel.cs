/*
 * Runs the guard-tour checkpoint page. It shows a patrol's checkpoints and lets the guard
 * timestamp each one by barcode scan, NFC tag, Bluetooth beacon or GPS proximity. Selecting a
 * checkpoint opens its dynamic forms, pushes a technology list, or calls one of the acknowledge
 * methods. Every acknowledge path ends in TimeStampCheckpointTask, which validates the checkpoint,
 * completes the matching AllCheckpoints entry, writes it to a sync table, syncs through the parent
 * page model and refreshes the page. It also ends the tour once every checkpoint is done.
 * OnAppearing and OnDisappearing start and stop NFC, beacon ranging and location listening, but
 * skip that while a dynamic forms page or the scanner only covers this page. Photos attached to
 * checkpoints are built, saved and deactivated here too.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Forms.Base;
using Common.Mobile.Core.Models;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO.GuardTour;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Geolocator.Abstractions;
using TELRETIA.Common.Enums;
using Plugin.Media.Abstractions;
using Microsoft.AppCenter.Analytics;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Resources;
using LabelResources = TalroNor.Mobile.Resources.LabelResources;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Most tour state (flags, patrol, tour, checkpoint list, sync) is read from the parent tabbed
    /// page model, so this class only works when pushed from a page model implementing
    /// IGuardTourTabbedPageModel.
    /// </summary>
    public class GuardTourCheckpointPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler, IDigitalMediaListPageModel, IGuardTourCheckpointPageModel
    {
        readonly IFieldDefFieldData _fieldDefFieldData;
        readonly IGuardTourData _guardTourData;
        readonly ISystemSettingsData _systemSettingsData;
        readonly IBarcodeScanner _barcodeScanner;
        readonly ILocationManager _locationManager;
        readonly IBluetoothBeacon _bluetoothBeacon;
        readonly INfcTagReader _nfcTagReader;

        /// <summary>
        /// Full checkpoint list including completed ones; counts, lookups and beacon ranging use
        /// this list, while the bound list below may hide completed entries.
        /// </summary>
        List<GuardTourCheckpointModel> _allCheckpoints = new List<GuardTourCheckpointModel>();
        /// <summary>
        /// Bound list actually shown; it is rebuilt from _allCheckpoints by OnShowCompletedChanged
        /// and is never edited in place.
        /// </summary>
        ObservableCollection<GuardTourCheckpointModel> _guardTourCheckpointList = new ObservableCollection<GuardTourCheckpointModel>();
        bool _showCompleted;
        bool _canTimestamp;
        GuardTourCheckpointModel _selectedCheckpoint;
        /// <summary>
        /// Checkpoint chosen through the NFC acknowledge flow; while set, the next tag read must
        /// belong to it, otherwise any uncompleted checkpoint with that tag is used.
        /// </summary>
        GuardTourCheckpointModel _selectedNfcCheckpoint;
        /// <summary>
        /// Non-null only while an NFC acknowledgement for a specific checkpoint is waiting for a
        /// tag read; it is completed with true or false, or cancelled when a new acknowledgement
        /// begins.
        /// </summary>
        TaskCompletionSource<bool> _nfcTimestampedTask;
        string _checkpointPageTitle;
        bool _barcodeScanButtonIsVisible;
        bool _nfcScanButtonIsVisible;
        /// <summary>
        /// Set while the dynamic forms page covers this page so the lifecycle handlers do not stop
        /// and restart the listeners.
        /// </summary>
        bool _navigatingToDynamicFormsPage;
        /// <summary>
        /// Set while the barcode scanner covers this page, for the same reason as the dynamic forms
        /// flag.
        /// </summary>
        bool _isScanning;
        GuardTourCheckpointModel _selectedDigitalMediaCheckpoint;

        /// <summary>
        /// Records the checkpoint whose photo is being added; assigned by
        /// ExecuteCheckpointDigitalMediaCommand and readable by the digital media pages.
        /// </summary>
        public GuardTourCheckpointModel SelectedDigitalMediaCheckpoint
        {
            get => _selectedDigitalMediaCheckpoint;
            private set => _selectedDigitalMediaCheckpoint = value;
        }

        /// <summary>
        /// Direct cast of PreviousPageModel; pushing this page from any other page model type makes
        /// every Parent access throw InvalidCastException.
        /// </summary>
        public IGuardTourTabbedPageModel Parent => (IGuardTourTabbedPageModel)PreviousPageModel;
        /// <summary>
        /// The ranging list is kept on the page model three levels back in the navigation stack, so
        /// it survives this page being recreated; the stack must have exactly that shape and a
        /// GuardTourListTabbedPageModel at that depth or the cast throws.
        /// </summary>
        public List<GuardTourCheckpointModel> CheckpointBeaconsCurrentlyRangingList
        {
            get { return ((GuardTourListTabbedPageModel)PreviousPageModel.PreviousPageModel.PreviousPageModel).CurrentCheckpointBeaconsRangeList; }
            set { ((GuardTourListTabbedPageModel)PreviousPageModel.PreviousPageModel.PreviousPageModel).CurrentCheckpointBeaconsRangeList = value; }
        }

        /// <summary>
        /// The setter rebuilds the visible list before raising the change, so bindings see the new
        /// contents together with the toggle.
        /// </summary>
        public bool ShowCompleted
        {
            get => _showCompleted;
            set 
            {
                if (_showCompleted != value)
                {
                    _showCompleted = value;
                    OnShowCompletedChanged();
                    RaisePropertyChanged("ShowCompleted");
                }
            }
        }

        /// <summary>
        /// These counts scan AllCheckpoints on every read; for example 5 checkpoints with 2
        /// completed give Total 5, Pending 3, Completed 2. Their change notifications are raised
        /// only by the AllCheckpoints setter.
        /// </summary>
        public int Total => AllCheckpoints.Count;
        public int Pending => AllCheckpoints.Count(x => !x.Completed);
        public int Completed => AllCheckpoints.Count(x => x.Completed);

        public string CheckpointPageTitle
        {
            get => _checkpointPageTitle;
            set
            {
                _checkpointPageTitle = value;
                RaisePropertyChanged("CheckpointPageTitle");
            }
        }

        /// <summary>
        /// Null when no button-started NFC acknowledgement is pending, so callers awaiting it must
        /// check for null first.
        /// </summary>
        public Task NfcCheckpointTimestampedTask => _nfcTimestampedTask?.Task;

        public ICommand BarcodeScanCommand { get; set; }
        public ICommand ScanNfcCommand { get; set; }
        public ICommand CheckpointDigitalMediaCommand { get; set; }
        
        /// <summary>
        /// Copied from the parent in RefreshCheckpointPageProperties; change notification fires
        /// only when the value actually differs.
        /// </summary>
        public bool CanTimestamp
        {
            get => _canTimestamp;

            set
            {
                if (_canTimestamp != value)
                {
                    _canTimestamp = value;

                    RaisePropertyChanged("CanTimestamp");
                }
            }
        }

        /// <summary>
        /// Raises change for the counts and rebuilds the visible list, so the whole list must be
        /// reassigned for the page to update; changing Completed on an item alone does not notify
        /// these properties.
        /// </summary>
        public List<GuardTourCheckpointModel> AllCheckpoints
        {
            get => _allCheckpoints;

            set
            {
                _allCheckpoints = value;
                RaisePropertyChanged("AllCheckpoints");
                RaisePropertyChanged("Completed");
                RaisePropertyChanged("Pending");
                RaisePropertyChanged("Total");

                OnShowCompletedChanged();
            }
        }

        public ObservableCollection<GuardTourCheckpointModel> GuardTourCheckpointList
        { 
            get => _guardTourCheckpointList;
            set
            {
                if (_guardTourCheckpointList != value)
                {
                    _guardTourCheckpointList = value;
                    RaisePropertyChanged("GuardTourCheckpointList");
                }
            }
        }

        /// <summary>
        /// The new value is first filtered by CheckPatrolStatusToChange, so the selection can
        /// silently become null. A non-null selection starts ExecuteCheckpointSelectedCommand on
        /// the thread pool without awaiting it. Because the setter ignores a value equal to the
        /// current one, re-tapping the same checkpoint does nothing until the selection is cleared.
        /// </summary>
        public GuardTourCheckpointModel SelectedCheckpoint
        {
            get => _selectedCheckpoint;

            set
            {
                if (value != _selectedCheckpoint)
                {
                    _selectedCheckpoint = CheckPatrolStatusToChange(value);

                    if (_selectedCheckpoint != null)
                    {
                        Task.Run(ExecuteCheckpointSelectedCommand);
                    }

                    RaisePropertyChanged("SelectedCheckpoint");
                }
            }
        }

        /// <summary>
        /// Set by RefreshCheckpointPageProperties, which resets it to false and then turns it on
        /// only when barcode checkpoints exist and barcodes are enabled.
        /// </summary>
        public bool BarcodeScanButtonIsVisible
        {
            get => _barcodeScanButtonIsVisible;

            set
            {
                _barcodeScanButtonIsVisible = value;
                RaisePropertyChanged("BarcodeScanButtonIsVisible");
            }
        }

        /// <summary>
        /// Only ever turned on for iOS; on Android NFC listening starts automatically in
        /// OnAppearing instead of from a button.
        /// </summary>
        public bool NfcScanButtonIsVisible
        {
            get => _nfcScanButtonIsVisible;

            set
            {
                _nfcScanButtonIsVisible = value;
                RaisePropertyChanged("NfcScanButtonIsVisible");
            }
        }

        public int GroupId => Parent.GuardTourGroupId;
        /// <summary>
        /// True when the parent is read-only, when the patrol status id is 3, 4 or 1, or when the
        /// tour reports completed or incomplete; the status ids are taken as they stand.
        /// </summary>
        public bool IsReadOnly => Parent.IsReadOnly
                                  || Parent.GuardTourPatrol.GuardPatrolStatusId == 3
                                  || Parent.GuardTourPatrol.GuardPatrolStatusId == 4
                                  || Parent.GuardTourPatrol.GuardPatrolStatusId == 1
                                  || Parent.GuardTour.IsCompleted()
                                  || Parent.GuardTour.IsIncomplete();

        /// <summary>
        /// ISystemSettingsData is resolved from the DI container rather than injected, so the
        /// container must already be set up when this page model is built.
        /// </summary>
        public GuardTourCheckpointPageModel(IFieldDefFieldData fieldDefFieldData, 
                                            IGuardTourData guardTourData, 
                                            IBarcodeScanner barcodeScanner, 
                                            ILocationManager locationManager,
                                            IBluetoothBeacon bluetoothBeacon,
                                            INfcTagReader nfcTagReader)
        {
            _fieldDefFieldData = fieldDefFieldData;
            _guardTourData = guardTourData;
            _systemSettingsData = DI.Get<ISystemSettingsData>();
            _barcodeScanner = barcodeScanner;
            _locationManager = locationManager;
            _bluetoothBeacon = bluetoothBeacon;
            _nfcTagReader = nfcTagReader;

            // Tag reads arrive through this event for both the automatic Android listening and the
            // button-started NFC flow; OnTagDetected does the matching.
            _nfcTagReader.TagDetected += OnTagDetected;

            // The commands call the acknowledge methods without a checkpoint, which is the
            // free-scan mode where the scanned code picks the checkpoint.
            BarcodeScanCommand = GetTapCommandAsync(async () => await AcknowledgeCheckpointWithBarcode());
            ScanNfcCommand = GetTapCommandAsync(async () => await AcknowledgeCheckpointWithNfc());
            CheckpointDigitalMediaCommand = GetTapCommandAsync<GuardTourCheckpointModel>(async e => await ExecuteCheckpointDigitalMediaCommand(e));
        }

        /// <summary>
        /// The title must be set before the refresh; both read Parent, so Parent's data must be
        /// loaded before Init runs.
        /// </summary>
        public void Init()
        {
            CheckpointPageTitle = GetCheckpointFieldDef();
            RefreshCheckpointPageProperties();
        }

        /// <summary>
        /// Runs when a page pushed from here pops back; the returned value is ignored and only the
        /// parent's photo list is reloaded, so newly saved or removed photos show up.
        /// </summary>
        public override void ReverseInit(object value)
        {
            Parent.RefreshDigitalMediaList();
        }

        /// <summary>
        /// Both flags suppress the restart when returning from the dynamic forms page or the
        /// scanner, and they are cleared afterwards so the next real appearance restarts
        /// everything.
        /// </summary>
        public void OnAppearing()
        {
            if (!_navigatingToDynamicFormsPage && !_isScanning)
            {
                // This checks the visible list, so when completed checkpoints are hidden and every
                // NFC checkpoint is completed, no automatic NFC listening starts.
                if (_guardTourCheckpointList.Any(x => x.HasNfc) 
                    && Parent.IsNfcEnabled 
                    && IsAndroid())
                {
                    StartListeningForNfc().FireAndForgetSafe();
                }

                // The checkpoints' beacons are ranged and the device's position is followed while
                // the page shows, so a beacon or GPS checkpoint finds them when acknowledged.
                RefreshBeaconRanging().FireAndForgetSafe();
                if (Parent.IsGpsEnabled)
                {
                    // Listening is keyed by this class name, and OnDisappearing stops it with the
                    // same key.
                    _locationManager.StartListening(nameof(GuardTourCheckpointPageModel)).FireAndForgetSafe();
                }
            }

            _navigatingToDynamicFormsPage = false;
            _isScanning = false;
        }

        public void OnDisappearing()
        {
            // Mirrors OnAppearing: when a forms page or the scanner is merely covering this page,
            // NFC and location listening keep running. Beacon ranging is not stopped here;
            // RefreshBeaconRanging stops the previous ranging before restarting it on the next
            // appearance.
            if (!_navigatingToDynamicFormsPage && !_isScanning)
            {
                if (IsAndroid())
                {
                    StopListeningForNfc();
                }

                _locationManager.StopListening(nameof(GuardTourCheckpointPageModel)).FireAndForgetSafe();
            }
        }

        /// <summary>
        /// With no checkpoint, the scanned text chooses the checkpoint. With a checkpoint, only a
        /// barcode belonging to that checkpoint is accepted. The flag is set first so the scanner
        /// page's appearance does not trigger the lifecycle handlers.
        /// </summary>
        public async Task AcknowledgeCheckpointWithBarcode(GuardTourCheckpointModel checkpoint = null)
        {
            Analytics.TrackEvent("Guard Tour Checkpoint acknowledged via Barcode");

            _isScanning = true;

            var isBarcodeHandled = false;

            var hasCameraPermission = await TryGettingCameraPermissions();

            if (!hasCameraPermission)
            {
                return;
            }

            var barcodeResult = await _barcodeScanner.Scan();

            // An empty or whitespace result is treated as a cancelled scan and returns without any
            // message.
            if (string.IsNullOrWhiteSpace(barcodeResult.Text))
            {
                return;
            }

            // When the tour has no scheduled barcodes at all, matching is skipped and the
            // not-part-of-tour warning is shown.
            var scheduledBarcodesForTour = _guardTourData.GetGuardTourScheduledLocationBarcodesById(Parent.GuardTourId);

            if (scheduledBarcodesForTour.Count > 0)
            {
                isBarcodeHandled = await TryHandleBarCodeAsync(scheduledBarcodesForTour, barcodeResult.Text, checkpoint);
            }

            // TryHandleBarCodeAsync reports true as soon as a barcode is resolved, even when
            // FoundBarcodeCheckpointLocation then shows its own message, so this warning appears
            // only when no scheduled barcode was resolved.
            if (!isBarcodeHandled)
            {
                WarningToastNotification(NotificationResources.WarningBarcodeIsNotPartOfTour, 3);
            }
        }

        /// <summary>
        /// Returns true when permission was already held or was just granted; it returns false only
        /// after a request was refused, showing an alert first.
        /// </summary>
        async Task<bool> TryGettingCameraPermissions()
        {
            var hasCameraPermission = await HasPermission<Permissions.Camera>();

            if (!hasCameraPermission)
            {
                var cameraPermissionGranted = await RequestCameraPermission();

                if (!cameraPermissionGranted)
                {
                    await DisplayAlert(NotificationResources.PermissionRequired, NotificationResources.PermissionNoAccessCamera, "OK");
                    return false;
                }
                else
                {
                    if (IsAndroid())
                    {
                        // Android needs small delay from method call back, otherwise scanner bugs out.
                        await Task.Delay(100);
                    }
                    return true;
                }
            }

            return true;
        }

        async Task<bool> TryHandleBarCodeAsync(List<LocationBarcode> barcodesToSearch, string barcodeText, GuardTourCheckpointModel checkpoint)
        {
            // Both sides are upper-cased, so matching ignores case: a scanned "cp-01" matches a
            // stored "CP-01". Several scheduled barcodes can share one text, which is why a list
            // is kept.
            var sameBarcodeTextList = barcodesToSearch.Where(b => b.Barcode.ToUpper().Equals(barcodeText.ToUpper())).ToList();

            LocationBarcode foundBarcode = await GetMatchingLocationBarcode(checkpoint, sameBarcodeTextList);

            if (foundBarcode == null)
            {
                return false;
            }

            // The result of FoundBarcodeCheckpointLocation is discarded, so this method reports
            // success whenever a barcode was resolved, whether or not the timestamp went through.
            await FoundBarcodeCheckpointLocation(checkpoint, foundBarcode);

            return true;
        }

        async Task<LocationBarcode> GetMatchingLocationBarcode(GuardTourCheckpointModel checkpoint, List<LocationBarcode> sameBarcodeTextList)
        {
            LocationBarcode foundBarcode = null;

            if (checkpoint != null)
            {
                // A given checkpoint narrows the match to its own barcode id; if the scanned text
                // belongs to a different barcode the result is null and the not-part-of-tour
                // warning follows.
                foundBarcode = sameBarcodeTextList.FirstOrDefault(x => x.LocationBarcodeId == checkpoint.BarcodeId);
            }
            else if (sameBarcodeTextList.Count > 1) // Only check other checkpoints for the same barcode (ie, barcodes located in identical locations)
            {
                // Example: texts for barcode ids 10 and 11 both read "GATE" and no checkpoint is
                // given; only ids with an uncompleted checkpoint are kept, and if both remain the
                // guard picks one by name.
                var barcodeListToSearch = FillLocationBarcodes(sameBarcodeTextList);

                foundBarcode = await FindCheckpointInBarcodeList(barcodeListToSearch);
            }
            else
            {
                // Covers one match or none; with none, FirstOrDefault yields null.
                foundBarcode = sameBarcodeTextList.FirstOrDefault();
            }

            return foundBarcode;
        }

        /// <summary>
        /// Returns once listening has started; the timestamp itself happens later in OnTagDetected
        /// when a tag is read.
        /// </summary>
        public async Task AcknowledgeCheckpointWithNfc(GuardTourCheckpointModel checkpoint = null)
        {
            Analytics.TrackEvent("Guard Tour Checkpoint acknowledged via NFC");

            if (IsAndroid())
            {
                InfoToastNotification("Hold device up to NFC Tag", 3);
            }

            if (_nfcTimestampedTask != null)
            {
                // Cancelling any earlier pending wait lets a caller still awaiting
                // NfcCheckpointTimestampedTask stop waiting before a new one replaces it.
                _nfcTimestampedTask.TrySetCanceled();
                _nfcTimestampedTask = null;
            }

            if (checkpoint != null)
            {
                _selectedNfcCheckpoint = checkpoint;
                // Only the checkpoint-specific flow creates a wait handle; free scans leave it
                // null, which later decides what ProcessTimeStampCheckpointTask does afterwards.
                _nfcTimestampedTask = new TaskCompletionSource<bool>();
            }

            await StartListeningForNfc();
        }

        public async Task AcknowledgeCheckpointWithGps(GuardTourCheckpointModel checkpoint, bool bypassConfirmationPopup = false)
        {
            Analytics.TrackEvent("Guard Tour Checkpoint acknowledged via GPS");

            // Returns without a message when the checkpoint has no location or the tour has GPS
            // turned off.
            if (!checkpoint.HasGeoLocation || !Parent.IsGpsEnabled)
            {
                return;
            }

            if (!_locationManager.GpsEnabled)
            {
                await DisplayAlert(NotificationResources.WarningTitle, NotificationResources.WarningGpsDeviceIsDisabled, "Cancel");
                return;
            }

            if (!bypassConfirmationPopup)
            {
                var confirmation = await DisplayConfirmation(NotificationResources.ConfirmationTitle, LabelResources.CheckpointGpsAcknowledgeDescription, "Yes", "No");

                if (!confirmation)
                {
                    return;
                }
            }

            // The last position reported by the location listener is used rather than a fresh fix,
            // so listening must have been started in OnAppearing for this to be current.
            var currentPosition = _locationManager.LastKnownPosition;
            var geoLocation = _guardTourData.GetGuardTourScheduledLocationGeoLocationById(checkpoint.GeoLocationId.Value);

            if (geoLocation != null)
            {
                // Distance is in metres and is checked against the location's proximity radius: 35
                // m away with a 25 m radius gives the out-of-range error, while 20 m timestamps
                // the checkpoint. When no geolocation record is found, nothing is shown.
                var distance = geoLocation.Position.DistanceTo(currentPosition, 'm');

                if (distance > geoLocation.Position.Promixity)
                {
                    ErrorToastNotification(NotificationResources.ErrorCheckpointNotInRange, 3);
                }
                else
                {
                    await TimeStampCheckpointTask(checkpoint, TechnologyType.Geolocation);
                }
            }
        }

        public async Task AcknowledgeCheckpointWithBeacon(GuardTourCheckpointModel checkpoint, bool bypassConfirmationPopup = false)
        {
            Analytics.TrackEvent("Guard Tour Checkpoint acknowledged via Beacon");

            // Returns without a message when the tour has beacons off or the checkpoint has no
            // beacon.
            if (!Parent.IsBeaconEnabled || !checkpoint.HasBeacon)
            {
                return;
            }

            if (!_bluetoothBeacon.BluetoothEnabled)
            {
                await DisplayAlert(NotificationResources.WarningTitle, NotificationResources.WarningBluetoothIsDisabled, "OK");
                return;
            }

            if (!bypassConfirmationPopup)
            {
                var confirmation = await DisplayConfirmation(NotificationResources.ConfirmationTitle, LabelResources.CheckpointBeaconAcknowledgeDescription, "Yes", "No");

                if (!confirmation)
                {
                    return;
                }
            }

            // A null BeaconId becomes 0 here, which finds no beacon record and ends in the
            // out-of-range error.
            LocationBeacon beaconForCheckpoint = _guardTourData.GetGuardTourScheduledLocationBeaconById(checkpoint.BeaconId.GetValueOrDefault());

            // This list is filled by the ranging started in StartRangingForCheckpointBeacons, so
            // without active ranging it is empty and the checkpoint reads as out of range.
            ObservableCollection<MobileBeacon> currentBeaconRangeList = _bluetoothBeacon.GetBeaconsInRangeList();

            // A beacon matches on UUID, major and minor. The UUID is compared as text, and
            // Guid.ToString() gives the lowercase hyphenated form, so ProximityUuidString must use
            // that same form.
            if (beaconForCheckpoint != null
                && currentBeaconRangeList.Count > 0
                && currentBeaconRangeList.Any(b => b.ProximityUuidString == beaconForCheckpoint.ProximityUid.ToString() && b.Major == beaconForCheckpoint.Major && b.Minor == beaconForCheckpoint.Minor))
            {
                await TimeStampCheckpointTask(checkpoint, TechnologyType.Beacon);
            }
            else
            {
                ErrorToastNotification(NotificationResources.ErrorCheckpointNotInRange, 3);
            }
        }

        /// <summary>
        /// Runs on the thread pool from the SelectedCheckpoint setter. A completed checkpoint only
        /// reopens its forms. An uncompleted one with forms goes to the forms first, and the
        /// checkpoint is completed later through ExecuteCompleteCheckpointFromDynamicForm. Any
        /// other checkpoint is acknowledged straight away.
        /// </summary>
        public async Task ExecuteCheckpointSelectedCommand()
        {
            if (SelectedCheckpoint == null)
            { 
                return;
            }

            if (SelectedCheckpoint.Completed)
            {
                InfoToastNotification(NotificationResources.InfoCheckpointAlreadyCompleted, 3);

                if (SelectedCheckpoint.HasLocationDynamicForm)
                {
                    await NavigateToDynamicFormsList(SelectedCheckpoint);
                }
            }
            else if (SelectedCheckpoint.LocationDynamicForms.Count > 0)
            {
                await NavigateToDynamicFormsList(SelectedCheckpoint);
            }
            else
            {
                await CompleteCheckpoint(SelectedCheckpoint);
            }
        }

        /// <summary>
        /// A true result means an acknowledge path was started or chosen, not that a timestamp was
        /// written. Example: SingleTechnologySelected gives true even when the GPS check then finds
        /// the guard out of range. When more than one required technology is set, the technology
        /// list page is pushed and false is returned.
        /// </summary>
        public async Task<bool> CompleteCheckpoint(GuardTourCheckpointModel checkpoint, bool keepCheckpointSelectedWhenCancelled = false)
        {
            bool completed = false;

            if (((TechnologyType?)checkpoint.ScheduledLocation.RequiredTechnologyType).HasMoreThanOneRequiredTechnologySet())
            {
                Analytics.TrackEvent("Guard Tour Multiple Technology");
                await NavigateToTechnologyList(checkpoint);
            }
            else
            {
                // The technology choice runs off the calling thread; the barcode branch inside
                // returns to the UI thread itself because the scanner needs it.
                completed = await Task.Run(async () =>
                {
                    if (MultipleTechnologyCount(checkpoint) > 1)
                    {
                        return await MultipleTechnologySelected(checkpoint);
                    }
                    else
                    {
                        return await SingleTechnologySelected(checkpoint);
                    }
                });
            }

            // Equivalent to completed or not keep: the selection stays only when acknowledgement
            // did not complete and the caller asked to keep it. Setting null passes through the
            // setter but starts no command.
            if ((!completed && !keepCheckpointSelectedWhenCancelled) || completed)
            {
                SelectedCheckpoint = null;
            }

            return completed;
        }

        public async Task TimeStampCheckpointTask(GuardTourCheckpointModel pendingCheckpoint, TechnologyType technologyType)
        {
            // A failed validation returns before the try block, so the end-of-tour check in
            // finally does not run in that case.
            bool valid = await ValidateCheckpoint(pendingCheckpoint, technologyType);

            if (!valid)
            {
                return;
            }

            // Kept so the fallback search below can still use the caller's checkpoint after
            // pendingCheckpoint has been overwritten.
            var orignalPendingCheckpoint = pendingCheckpoint;

            try 
            { 
                // Retrieve the corresponding GuardTourCheckpointModel from the list of all checkpoints (since Complete() creates a copy of the checkpoint)
                var matchingCheckpoints = AllCheckpoints.Where(c => c.NfcId == pendingCheckpoint.NfcId
                                                         && c.BarcodeId == pendingCheckpoint.BarcodeId
                                                         && c.BeaconId == pendingCheckpoint.BeaconId
                                                         && c.GeoLocationId == pendingCheckpoint.GeoLocationId
                                                         && c.LocationId == pendingCheckpoint.LocationId
                                                         && c.Name == pendingCheckpoint.Name);

                // Example: two checkpoints share a location and barcode but have schedule ids 501
                // and 502; with duplicates allowed, acknowledging the 502 copy narrows the match
                // to the 502 entry instead of the first one in the list.
                if (ZenmerelMobileSession.GuardTourAllowDuplicateCheckpoints)
                {
                    matchingCheckpoints = matchingCheckpoints.Where(x => x.Checkpoint.GuardTourScheduleCheckpointId == pendingCheckpoint.Checkpoint.GuardTourScheduleCheckpointId);
                }

                pendingCheckpoint = matchingCheckpoints.FirstOrDefault();

                // If the schedule-id narrowing removed everything, the plain six-field match is
                // tried again; only when that also finds nothing does the sync error show.
                if (pendingCheckpoint == null)
                {
                    pendingCheckpoint = AllCheckpoints.Where(c => c.NfcId == orignalPendingCheckpoint.NfcId
                                                                && c.BarcodeId == orignalPendingCheckpoint.BarcodeId
                                                                && c.BeaconId == orignalPendingCheckpoint.BeaconId
                                                                && c.GeoLocationId == orignalPendingCheckpoint.GeoLocationId
                                                                && c.LocationId == orignalPendingCheckpoint.LocationId
                                                                && c.Name == orignalPendingCheckpoint.Name)
                                                                .FirstOrDefault();

                    if (pendingCheckpoint == null)
                    {
                        ErrorToastNotification(NotificationResources.ErrorUnableToSyncLastCheckPointPleaseTryAgain, 3);
                        return;
                    }
                }

                // Complete returns the patrol checkpoint record for this technology; only a record
                // reporting IsCompleted is stored and synced, so a partial multi-technology
                // acknowledgement is not written here.
                var completedCheckpoint = pendingCheckpoint.Complete(Parent.GuardTourPatrol, technologyType);

                if (completedCheckpoint.IsCompleted)
                {
                    var syncTable = _guardTourData.GetSyncTable<GuardTourPatrolCheckpoint>();

                    await syncTable.UpdateAsync(completedCheckpoint);
                    await Parent.Sync();
                    // The refresh must run on the UI thread because it raises property changes and
                    // replaces the bound collection; it also reloads the list that the tour-end
                    // check below reads.
                    await RunOnUiThreadAsync(() =>
                    {
                        RefreshCheckpointPageProperties();
                    });

                    await RunOnUiThreadAsync(() =>
                    {
                        LocalNotification.SoundAndVibrate();
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error timestamping checkpoint", ex));
                ErrorToastNotification($"Error timestamping checkpoint", 3);
            }
            finally
            {
                // Runs after every path past validation, including the not-found return and caught
                // exceptions, so the tour ends as soon as the parent sees all checkpoints
                // complete.
                if (Parent.AllCheckpointsAreComplete())
                {
                    await Parent.ExecuteEndTourCommand();
                    SuccessToastNotification(NotificationResources.SuccessAllCheckPointsCompleteTourEnded, 3);
                }
            }
        }

        /// <summary>
        /// Raises property changes and rebuilds the bound collection, so callers off the UI thread
        /// wrap it in RunOnUiThreadAsync.
        /// </summary>
        public void RefreshCheckpointPageProperties()
        {
            CanTimestamp = Parent.CanTimestamp;

            // Tour status id 3 only ever turns the completed filter on; nothing here turns it back
            // off.
            if (Parent.GuardTour.StatusId == 3)
            {
                ShowCompleted = true;
            }

            // Assigning the list after ShowCompleted means the visible list is rebuilt again from
            // the fresh checkpoints.
            AllCheckpoints = Parent.GuardTourCheckpointList;

            BarcodeScanButtonIsVisible = false;
            NfcScanButtonIsVisible = false;

            if (Parent.IsBarcodeEnabled)
            {
                if (AllCheckpoints.Any(c => c.HasBarcode))
                {
                    BarcodeScanButtonIsVisible = true;
                }
            }

            if (Parent.IsNfcEnabled && IsiOS())
            {
                if (AllCheckpoints.Any(c => c.HasNfc))
                {
                    // The button shows only when the device reports an NFC reader, even if the
                    // tour and checkpoints use NFC.
                    NfcScanButtonIsVisible = _nfcTagReader.IsAvailable();
                }
            }
        }

        /// <summary>
        /// The form is closed first and the flag cleared, so the coming OnAppearing is treated as a
        /// real appearance. Completion keeps the checkpoint selected when the acknowledgement is
        /// cancelled.
        /// </summary>
        public async Task ExecuteCompleteCheckpointFromDynamicForm(GuardTourCheckpointModel checkPoint, Action closeDynamicFormMethod)
        {
            closeDynamicFormMethod.Invoke();
            _navigatingToDynamicFormsPage = false;

            await CompleteCheckpoint(checkPoint, true);
        }

        /// <summary>
        /// Gate for the selection setter: a checkpoint can be selected when patrol status id is 2
        /// or tour status id is 3, or when the tour is unscheduled and this is its first
        /// checkpoint. Otherwise null is returned and nothing is selected. A missing patrol or tour
        /// fails the status comparisons.
        /// </summary>
        private GuardTourCheckpointModel CheckPatrolStatusToChange(GuardTourCheckpointModel value)
        {
            var patrolStatus = Parent.GuardTourPatrol?.GuardPatrolStatusId;
            var tourStatus = Parent.GuardTour?.StatusId;

            if (patrolStatus == 2 || tourStatus == 3)
            {
                return value;
            }
            else if (Parent.GuardTour is not null && Parent.GuardTour.IsUnscheduled() && value != null && value.IsFirstCheckpoint)
            {
                // Lets an unscheduled tour be started by tapping its first checkpoint; tapping any
                // other checkpoint before that leaves the selection empty.
                return value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Receives barcodes that still have an uncompleted checkpoint. One entry is used directly.
        /// Several are resolved by the patrol status or by asking the guard. An empty list means
        /// every matching checkpoint is done.
        /// </summary>
        private async Task<LocationBarcode> FindCheckpointInBarcodeList(List<LocationBarcode> barcodeList)
        {
            LocationBarcode newBarcode;
            if (barcodeList.Count == 1)
            {
                newBarcode = barcodeList.FirstOrDefault();
            }
            else if (barcodeList.Count > 1)
            {
                // With patrol status id 6 the first candidate is taken without asking.
                if (Parent.GuardTourPatrol.GuardPatrolStatusId == 6)
                {
                    newBarcode = barcodeList.FirstOrDefault();
                }
                else
                {
                    // The action sheet shows barcode names and the reply is matched back by name,
                    // so when two candidates share a name the first of them is used.
                    var checkpontSelected = await DisplayActionSheet("Select a checkpoint", "Cancel", null, barcodeList.Select(x => x.Name).ToArray());
                    if (checkpontSelected == null || checkpontSelected.Equals("Cancel"))
                    {
                        return null;
                    }

                    newBarcode = barcodeList.FirstOrDefault(x => x.Name.Equals(checkpontSelected));
                }
            }
            else
            {
                InfoToastNotification(NotificationResources.InfoCheckpointAlreadyCompleted, 3);
                return null;
            }

            return newBarcode;
        }

        private List<LocationBarcode> FillLocationBarcodes(List<LocationBarcode> sameBarcodeTextList)
        {
            var barcodeListToSearch = new List<LocationBarcode>();

            foreach (var locationBarcode in sameBarcodeTextList)
            {
                // Only a barcode with at least one uncompleted checkpoint is offered as a
                // candidate.
                var notCompletedCheckpoint = AllCheckpoints.FirstOrDefault(c => c.BarcodeId == locationBarcode.LocationBarcodeId && !c.Completed);

                // Adding all duplicate checkpoints onto the list to allow for identical checkpoint timestamping
                if (ZenmerelMobileSession.GuardTourAllowDuplicateCheckpoints)
                {
                    // Example: candidates with ids 10 (all done), 11 and 11 again; with duplicates
                    // allowed the result is [11], while the branch below would keep [11, 11].
                    if (notCompletedCheckpoint != null && !barcodeListToSearch.Any(b => b.LocationBarcodeId == locationBarcode.LocationBarcodeId))
                    {
                        barcodeListToSearch.Add(locationBarcode);
                    }
                }
                else if (notCompletedCheckpoint is not null && !notCompletedCheckpoint.Completed)
                {
                    barcodeListToSearch.Add(locationBarcode);
                }
            }

            return barcodeListToSearch;
        }

        /// <summary>
        /// Finds the AllCheckpoints entry for the resolved barcode and timestamps it. It returns
        /// true when it stopped with a message and false after timestamping; TryHandleBarCodeAsync
        /// does not use the value.
        /// </summary>
        async Task<bool> FoundBarcodeCheckpointLocation(GuardTourCheckpointModel checkpoint, LocationBarcode foundBarcode)
        {
            GuardTourCheckpointModel pendingCheckpoint;

            // With duplicates allowed a given checkpoint is matched by schedule id as well, and a
            // free scan takes the first uncompleted copy. Otherwise the first checkpoint with the
            // barcode is used, completed or not.
            if (ZenmerelMobileSession.GuardTourAllowDuplicateCheckpoints)
            {
                pendingCheckpoint = checkpoint != null 
                ? AllCheckpoints.FirstOrDefault(c => c.BarcodeId == foundBarcode.LocationBarcodeId && c.Checkpoint.GuardTourScheduleCheckpointId == checkpoint.Checkpoint.GuardTourScheduleCheckpointId)
                : AllCheckpoints.FirstOrDefault(c => c.BarcodeId == foundBarcode.LocationBarcodeId && !c.Completed);
            }
            else
            {
                pendingCheckpoint = AllCheckpoints.FirstOrDefault(c => c.BarcodeId == foundBarcode.LocationBarcodeId);
            }

            if (checkpoint != null)
            {
                if (checkpoint.BarcodeId != foundBarcode.LocationBarcodeId)
                {
                    WarningToastNotification(NotificationResources.WarningDidNotScanTheSelectedCheckpoint, 3);
                    return true;
                }
            }
            else if (pendingCheckpoint == null || pendingCheckpoint.Completed == true)
            {
                ShowCompleted = true;

                if (pendingCheckpoint == null)
                {
                    Analytics.TrackEvent("Barcode scanned was found on latest location, but not the instance of the selected tour. (Tracking MOB-15862)");
                }
                else
                {
                    Analytics.TrackEvent("Barcode scanned, but already completed. (Tracking MOB-15862)");
                }

                InfoToastNotification(NotificationResources.InfoCheckpointAlreadyCompleted, 3);
                return true;
            }
            
            // Validation, persistence, syncing and the tour-end check all happen inside
            // TimeStampCheckpointTask.
            await TimeStampCheckpointTask(pendingCheckpoint, TechnologyType.Barcode);

            // After a free scan of a checkpoint with required technologies that is still not
            // completed, the technology list is pushed so the remaining technologies can be
            // acknowledged.
            if (checkpoint == null && pendingCheckpoint.ScheduledLocation.RequiredTechnologyType.HasValue && pendingCheckpoint.ScheduledLocation.RequiredTechnologyType > 0 && !pendingCheckpoint.Completed)
            {
                await NavigateToTechnologyList(pendingCheckpoint);
            }

            return false;
        }

        /// <summary>
        /// Navigation is marshalled to the UI thread because callers may run on the thread pool.
        /// </summary>
        async Task NavigateToTechnologyList(GuardTourCheckpointModel checkpoint)
        {
            await RunOnUiThreadAsync(() =>
            {
                PushPageModel<GuardTourTechnologyListPageModel>(checkpoint);
            });
        }

        async Task NavigateToDynamicFormsList(GuardTourCheckpointModel checkpoint)
        {
            // The flag is set before the push so the lifecycle handlers treat the forms page as
            // covering this page, not as leaving it.
            _navigatingToDynamicFormsPage = true;

            await RunOnUiThreadAsync(() =>
            {
                PushPageModel<DynamicFormListPageModel>(checkpoint);
            });
        }

        /// <summary>
        /// One required technology counts as 1 whatever else the checkpoint has. Otherwise each
        /// technology the checkpoint has and the tour enables adds 1, e.g. barcode and NFC both
        /// enabled give 2, which leads to the technology action sheet.
        /// </summary>
        private int MultipleTechnologyCount(GuardTourCheckpointModel checkpoint)
        {
            int counter = 0;

            if (((TechnologyType?)checkpoint.ScheduledLocation.RequiredTechnologyType).HasOneRequiredTechnologySet())
            {
                counter = 1;
            }
            else
            {
                if (checkpoint.HasBarcode && Parent.IsBarcodeEnabled)
                {
                    counter++;
                }

                if (checkpoint.HasGeoLocation && Parent.IsGpsEnabled)
                {
                    counter++;
                }

                if (checkpoint.HasBeacon && Parent.IsBeaconEnabled)
                {
                    counter++;
                }

                if (checkpoint.HasNfc && Parent.IsNfcEnabled)
                {
                    counter++;
                }
            }

            return counter;
        }

        /// <summary>
        /// Branches are tried in the order barcode, GPS, beacon, NFC, and the first match wins.
        /// Each branch applies when no technology is required and the checkpoint has that one
        /// enabled, or when its required flag is set. The result is true whichever branch runs,
        /// including when none applies.
        /// </summary>
        private async Task<bool> SingleTechnologySelected(GuardTourCheckpointModel checkpoint)
        {
            var requiredTechnology = (TechnologyType?)checkpoint.ScheduledLocation.RequiredTechnologyType;
            // A null required technology compares as not greater than 0, so null and 0 both count
            // as no requirement.
            var hasRequiredTechnology = checkpoint.ScheduledLocation.RequiredTechnologyType > 0;

            // && binds tighter than ||, so a required flag alone picks the branch. Example: with
            // the beacon flag required, the beacon branch runs even if the tour disables beacons,
            // and AcknowledgeCheckpointWithBeacon then returns without a message.
            if (!hasRequiredTechnology && checkpoint.HasBarcode && Parent.IsBarcodeEnabled || requiredTechnology.HasBarcodeFlag())
            {
                await RunOnUiThreadAsync(() => AcknowledgeCheckpointWithBarcode(checkpoint));
                return true;
            }

            if (!hasRequiredTechnology && checkpoint.HasGeoLocation && Parent.IsGpsEnabled || requiredTechnology.HasGeolocationFlag())
            {
                await AcknowledgeCheckpointWithGps(checkpoint);
                return true;
            }

            if (!hasRequiredTechnology && checkpoint.HasBeacon && Parent.IsBeaconEnabled || requiredTechnology.HasBeaconFlag())
            {
                await AcknowledgeCheckpointWithBeacon(checkpoint);
                return true;
            }

            if (!hasRequiredTechnology && checkpoint.HasNfc && Parent.IsNfcEnabled || requiredTechnology.HasNfcFlag())
            {
                await AcknowledgeCheckpointWithNfc(checkpoint);
                return true;
            }

            return true;
        }

        /// <summary>
        /// Offers the technologies the checkpoint has and the tour enables, in the order barcode,
        /// beacon, GPS, NFC. It returns false only when the sheet is cancelled or dismissed, and
        /// true once a choice has been passed on.
        /// </summary>
        private async Task<bool> MultipleTechnologySelected(GuardTourCheckpointModel checkpoint)
        {
            var itemList = new List<string>();

            if (checkpoint.HasBarcode && Parent.IsBarcodeEnabled)
            {
                itemList.Add(LabelResources.Barcode);
            }

            if (checkpoint.HasBeacon && Parent.IsBeaconEnabled)
            {
                itemList.Add(LabelResources.Beacon);
            }

            if (checkpoint.HasGeoLocation && Parent.IsGpsEnabled)
            {
                itemList.Add(LabelResources.Geolocation);
            }

            if (checkpoint.HasNfc && Parent.IsNfcEnabled)
            {
                itemList.Add(LabelResources.NFC);
            }

            // The reply is the chosen button's text, so the comparisons below depend on these
            // labels being distinct from each other and from "Cancel".
            var result = await DisplayActionSheet("Select Technology to acknowledge checkpoint", "Cancel", null, itemList.ToArray());

            if (result == null || result == "Cancel")
            {
                return false;
            }

            if (result == LabelResources.Barcode)
            {
                await RunOnUiThreadAsync(() => AcknowledgeCheckpointWithBarcode(checkpoint));
            }
            else if (result == LabelResources.Beacon)
            {
                await AcknowledgeCheckpointWithBeacon(checkpoint, bypassConfirmationPopup: false);
            }
            else if (result == LabelResources.Geolocation)
            {
                await AcknowledgeCheckpointWithGps(checkpoint, bypassConfirmationPopup: false);
            }
            else if (result == LabelResources.NFC)
            {
                await AcknowledgeCheckpointWithNfc(checkpoint);
            }

            return true;
        }

        /// <summary>
        /// An unscheduled tour that has not started accepts only its first checkpoint, and that
        /// acknowledgement may also start the tour. In every other state only the required forms
        /// are checked.
        /// </summary>
        private async Task<bool> ValidateCheckpoint(GuardTourCheckpointModel pendingCheckpoint, TechnologyType technologyType)
        {
            if (Parent.GuardTour.IsUnscheduled() && !Parent.TourIsStarted)
            {
                if (!pendingCheckpoint.IsFirstCheckpoint)
                {
                    InfoToastNotification(NotificationResources.InfoMustAcknowledgeFirstCheckpointToStart, 3);
                    return false;
                }

                if (!ValidateRequiredForms(pendingCheckpoint))
                {
                    WarningToastNotification(NotificationResources.WarningMustCompleteRequiredForms, 3);
                    return false;
                }

                return await ValidateTechnologyType(pendingCheckpoint, technologyType);
            }
            else
            {
                if (!ValidateRequiredForms(pendingCheckpoint))
                {
                    WarningToastNotification(NotificationResources.WarningMustCompleteRequiredForms, 3);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Already acknowledged technologies are OR-ed with this one. When the combination equals
        /// the required set, or at most one technology is required, the tour is started and the
        /// result is whether it started. Example: required Barcode|Nfc with Barcode already done
        /// and Nfc now gives a match and starts the tour. Doing Barcode first returns true without
        /// starting.
        /// </summary>
        private async Task<bool> ValidateTechnologyType(GuardTourCheckpointModel pendingCheckpoint, TechnologyType technologyType)
        {
            var ackCheckpointTechnology = pendingCheckpoint.Checkpoint.AcknowledgedTechnology;
            var requiredTechnology = (TechnologyType?)pendingCheckpoint.ScheduledLocation.RequiredTechnologyType;

            if ((requiredTechnology.HasMoreThanOneRequiredTechnologySet() 
                && (ackCheckpointTechnology | technologyType) == requiredTechnology)
                || !requiredTechnology.HasMoreThanOneRequiredTechnologySet())
            {
                // The page is refreshed only when the start succeeded, so the button states and
                // the list reflect the started tour.
                var tourStarted = await Parent.ExecuteStartTourCommand();
                if (tourStarted)
                {
                    await RunOnUiThreadAsync(() =>
                    {
                        RefreshCheckpointPageProperties();
                    });
                }
                return tourStarted;
            }

            return true;
        }

        /// <summary>
        /// Fails when any of the checkpoint's forms is required for this patrol and not yet
        /// complete for this patrol checkpoint; a checkpoint without forms always passes.
        /// </summary>
        private bool ValidateRequiredForms(GuardTourCheckpointModel pendingCheckpoint)
        {
            if (pendingCheckpoint.HasLocationDynamicForm)
            { 
                var pendingFormRequired = pendingCheckpoint.LocationDynamicForms.Any(x => _guardTourData.IsDynamicFormRequired(x, Parent.GuardTourPatrol.GuardTourPatrolId) && 
                    !_guardTourData.IsDynamicFormComplete(x, Parent.GuardTourPatrol.GuardTourPatrolId, pendingCheckpoint.Checkpoint.GuardTourPatrolCheckpointId));
                return !pendingFormRequired;
            }

            return true;
        }

        /// <summary>
        /// A new collection is built every time, so a bound list resets as a whole instead of
        /// changing item by item.
        /// </summary>
        private void OnShowCompletedChanged()
        {
            if (ShowCompleted)
            {
                GuardTourCheckpointList = new ObservableCollection<GuardTourCheckpointModel>(AllCheckpoints);
            }
            else
            {
                GuardTourCheckpointList = new ObservableCollection<GuardTourCheckpointModel>(AllCheckpoints.Where(c => !c.Completed));
            }
        }

        /// <summary>
        /// Reads the configured label for the checkpoints field, falling back to the default text
        /// when it is missing or empty, then shortens it to fit the title.
        /// </summary>
        private string GetCheckpointFieldDef()
        {
            var groupId = Parent.GuardTourGroupId;

            var fieldDef = _fieldDefFieldData.GetMobileFieldConfigByIdFromCache("Checkpoints1", 104, groupId, "Scheduled Checkpoints");

            var fieldName = "Scheduled Checkpoints";

            if (fieldDef != null && !string.IsNullOrEmpty(fieldDef.Name))
            {
                fieldName = fieldDef.Name;
            }

            // Phones keep at most 12 characters and other devices 18, with the last three being
            // "...": "Scheduled Checkpoints" (21 chars) becomes "Scheduled..." on a phone and
            // "Scheduled Check..." elsewhere.
            if (Device.Idiom == TargetIdiom.Phone && fieldName.Length > 12)
            {
                fieldName = fieldName.Substring(0, 9) + "...";
            }
            else if (fieldName.Length > 18)
            {
                fieldName = fieldName.Substring(0, 15) + "...";
            }
            return fieldName;
        }

        /// <summary>
        /// Runs the stop on the thread pool so the Bluetooth calls do not block the caller.
        /// </summary>
        public async Task StopBeaconRanging()
        {
            await Task.Run(() =>
            {
                StopRangingForCheckpointBeacons();
            });
        }

        public async Task RefreshBeaconRanging()
        {
            // Stopping first clears the regions from an earlier appearance before new ones are
            // registered, so regions are never registered twice.
            await StopBeaconRanging();

            if (BeaconsExistToRangeFor())
            {
                await StartRangingForCheckpointBeacons();
            }
        }

        /// <summary>
        /// Requires the EnableBeacon system setting to read "True" in any letter case; a missing
        /// setting or an empty checkpoint list gives false. Only an uncompleted checkpoint with a
        /// beacon id counts.
        /// </summary>
        private bool BeaconsExistToRangeFor()
        {
            var systemSetting = _systemSettingsData.GetIndividualSystemSetting(null, "EnableBeacon");

            if (systemSetting != null && systemSetting.Data.ToUpper().Equals(bool.TrueString.ToUpper()) && AllCheckpoints != null && AllCheckpoints.Count > 0)
            {
                foreach (var item in AllCheckpoints)
                {
                    if (item.HasBeacon && item.BeaconId != null && !item.Completed)
                    { 
                        return true;
                    }
                }
            }

            return false;
        }

        async Task StartRangingForCheckpointBeacons()
        {
            // The list is stored on the shared page model before starting so that
            // StopRangingForCheckpointBeacons knows which regions to stop.
            CheckpointBeaconsCurrentlyRangingList = AllCheckpoints;

            if (IsAndroid())
            {
                await Task.Run(() =>
                {
                    // Android ranges one catch-all region with no UUID and zero major and minor,
                    // under the fixed identifier "AllBeacons".
                    _bluetoothBeacon.StartRangingRegion(null, 0, 0, "AllBeacons");
                });
            }

            if (IsiOS())
            {
                await Task.Run(() =>
                {
                    // iOS ranges one region per scheduled beacon, including beacons of completed
                    // checkpoints, because the loop does not check Completed.
                    foreach (var item in AllCheckpoints)
                    {
                        if (item.HasBeacon && item.BeaconId != null && item.BeaconId > 0)
                        {
                            var beacon = _guardTourData.GetGuardTourScheduledLocationBeaconById(item.BeaconId.Value); // Only the scheduled checkpoint locations should be added to the ranging list
                            
                            if (beacon != null)
                            {
                                // A missing UUID becomes Guid.Empty and missing major or minor
                                // become 0; the identifier is built as in "BeaconForCheck42" for
                                // beacon id 42, and the stop call rebuilds the same identifiers.
                                _bluetoothBeacon.StartRangingRegion(beacon.ProximityUid ?? Guid.Empty, beacon.Major.GetValueOrDefault(), beacon.Minor.GetValueOrDefault(), "BeaconForCheck" + item.BeaconId);
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// A null list means ranging was never started or was already stopped, so nothing is done.
        /// </summary>
        void StopRangingForCheckpointBeacons()
        {
            if (CheckpointBeaconsCurrentlyRangingList == null)
            {
                return;
            }

            if (IsAndroid())
            {
                _bluetoothBeacon.StopRangingRegion(null, 0, 0, "AllBeacons");
            }

            if (IsiOS())
            {
                foreach (var item in CheckpointBeaconsCurrentlyRangingList)
                {
                    if (item.HasBeacon && item.BeaconId != null && item.BeaconId > 0)
                    {
                        var beacon = _guardTourData.GetGuardTourScheduledLocationBeaconById(item.BeaconId.Value);

                        if (beacon != null)
                        {
                            _bluetoothBeacon.StopRangingRegion(beacon.ProximityUid ?? Guid.Empty, beacon.Major.GetValueOrDefault(), beacon.Minor.GetValueOrDefault(), "BeaconForCheck" + item.BeaconId);
                        }
                    }
                }
            }

            // Cleared last so the next stop call returns early until ranging is started again.
            CheckpointBeaconsCurrentlyRangingList = null;
        }

        /// <summary>
        /// Shows the media action sheet; a null image means the guard cancelled. The record is
        /// built in memory and shown on the detail page, and it is stored only when
        /// SaveDigitalMedia runs.
        /// </summary>
        public async Task ExecuteCheckpointDigitalMediaCommand(GuardTourCheckpointModel checkpoint)
        {
            SelectedDigitalMediaCheckpoint = checkpoint;

            Analytics.TrackEvent("Guard Tour Add Checkpoint Digital Media Tapped");

            await DisplayDigitalMediaActionSheetAsync(async image =>
            {
                if (image != null)
                {
                    // The full image is held as bytes and then as a Base64 string, so Size is the
                    // raw byte count, not the length of the encoded text.
                    byte[] imageBytes = MediaFileToByteArray(image);
                    
                    var newDigitalMedia = (GuardTourPatrolCheckpointDigitalMedia) CreateDigitalMedia();
                    newDigitalMedia.Data = Convert.ToBase64String(imageBytes);
                    newDigitalMedia.Size = imageBytes.Length;
                    newDigitalMedia.FormerFilename = Path.GetFileName(image.Path);
                    // Path.GetExtension keeps the leading dot, e.g. ".jpg".
                    newDigitalMedia.Extension = Path.GetExtension(newDigitalMedia.FormerFilename);
                    newDigitalMedia.ContentType = "image";
                    newDigitalMedia.Title = checkpoint.Name;
                    // The photo is linked to the patrol checkpoint by the text form of its id.
                    newDigitalMedia.ParentId = checkpoint.Checkpoint.GuardTourPatrolCheckpointId.ToString();

                    PushModalPageModel<DigitalMediaDetailPageModel>(newDigitalMedia);
                }

                await Task.CompletedTask;
            });
        }

        /// <summary>
        /// An empty DigitalMediaId marks a record that was never saved, so it is inserted;
        /// otherwise it is updated. Either way a sync follows, and errors are logged and shown
        /// without being rethrown.
        /// </summary>
        public async Task SaveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Guard Tour Save Checkpoint Digital Media Tapped");

            var guardTourPatrolCheckpointDigitalMedia = (GuardTourPatrolCheckpointDigitalMedia) digitalMedia;

            try
            {
                DisplayLoading(LabelResources.Loading);

                var syncTable = _guardTourData.GetSyncTable<GuardTourPatrolCheckpointDigitalMedia>();
                
                if (guardTourPatrolCheckpointDigitalMedia.DigitalMediaId ==  Guid.Empty)
                {
                    await syncTable.InsertAsync(guardTourPatrolCheckpointDigitalMedia);
                }
                else
                {
                    await syncTable.UpdateAsync(guardTourPatrolCheckpointDigitalMedia);
                }
                
                await Parent.Sync();
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error saving Digital Media", ex));
                ErrorToastNotification($"Error saving Digital Media", 3);
            }
            finally
            {
                // The loading overlay is dismissed even when saving or syncing throws.
                DismissLoading();
            }

            // The parent list is reloaded only when it does not already hold this record; an
            // existing record edited in place is already in it.
            if (!Parent.DigitalMediaList.Contains(guardTourPatrolCheckpointDigitalMedia))
            {
                Parent.RefreshDigitalMediaList(); // Refresh the Digital Media list to display the correct Entity IDs (new items).
            }
        }

        /// <summary>
        /// Removal marks the record inactive and syncs it, not deleting it. A record that was never
        /// saved is only dropped from the list by the refresh.
        /// </summary>
        public async Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia)
        {
            Analytics.TrackEvent("Guard Tour Remove Checkpoint Digital Media Tapped");

            var guardTourPatrolCheckpointDigitalMedia = (GuardTourPatrolCheckpointDigitalMedia) digitalMedia;

            if (guardTourPatrolCheckpointDigitalMedia.DigitalMediaId != Guid.Empty)
            {
                guardTourPatrolCheckpointDigitalMedia.IsInactive = true;

                var syncTable = _guardTourData.GetSyncTable<GuardTourPatrolCheckpointDigitalMedia>();
                await syncTable.UpdateAsync(guardTourPatrolCheckpointDigitalMedia);
                await Parent.Sync();
            }

            Parent.RefreshDigitalMediaList(); // Refresh the Digital Media list to display the correct Entity IDs.
        }

        /// <summary>
        /// Returns a new record typed as the interface; ExecuteCheckpointDigitalMediaCommand casts
        /// it back to fill in the data.
        /// </summary>
        public IBinarySynchronizable CreateDigitalMedia()
        {
            return new GuardTourPatrolCheckpointDigitalMedia()
            {
                ItemTypeId = 157 // Code table defined value for Digital Media entities
            };
        }

        /// <summary>
        /// When the reader is missing or turned off, a warning is shown and the selected NFC
        /// checkpoint is cleared, so a later tag read is not tied to it. Exceptions from starting
        /// are shown as a toast and not rethrown.
        /// </summary>
        private async Task StartListeningForNfc()
        {
            if (!_nfcTagReader.IsAvailable())
            {
                WarningToastNotification(NotificationResources.WarningNFCReadingNotSupported, 3);
                _selectedNfcCheckpoint = null;
                return;
            }

            var isEnabled = await _nfcTagReader.IsEnabledAsync();
            if (!isEnabled)
            {
                WarningToastNotification(NotificationResources.WarningNFCReaderNotEnabled, 3);
                _selectedNfcCheckpoint = null;
                return;
            }

            try
            {
                await _nfcTagReader.StartListeningAsync();
            }
            catch (Exception)
            {
                ErrorToastNotification("Error reading NFC Tag", 3);
            }
        }

        private void StopListeningForNfc()
        {
            _nfcTagReader.StopListening();
        }

        /// <summary>
        /// Event handler run for each tag read. Exceptions here are not returned to any caller,
        /// because an async void method has no task to await.
        /// </summary>
        private async void OnTagDetected(object sender, EventArgs e)
        {
            var nfcIdText = _nfcTagReader.GetNdefText();

            // A tag with no NDEF text is ignored, and any selected NFC checkpoint stays selected
            // for the next read.
            if (string.IsNullOrWhiteSpace(nfcIdText))
            {
                return;
            }
            
            var scheduledNfcsForTour = _guardTourData.GetGuardTourScheduledLocationNfcsById(Parent.GuardTourId);

            if (scheduledNfcsForTour.Count > 0)
            {
                // NFC ids are matched exactly, including letter case, unlike barcodes which ignore
                // case.
                var sameNfcTextList = scheduledNfcsForTour.Where(b => b.NfcId.Equals(nfcIdText)).ToList();
                var foundNfc = await FindCheckpointInNfcList(sameNfcTextList);

                if (foundNfc != null)
                {
                    var pendingCheckpoints = AllCheckpoints.Where(c => c.NfcId == foundNfc.LocationNfcId);
                    
                    // A true result means a message was already shown and processing stops;
                    // otherwise the out value is the checkpoint to timestamp.
                    if (CheckNfcCheckpointLocation(foundNfc, pendingCheckpoints, out var pendingCheckpoint))
                    {
                        return;
                    }

                    if (pendingCheckpoint != null)
                    {
                        await ProcessTimeStampCheckpointTask(pendingCheckpoint);
                    }
                }
            }
            else
            {
                WarningToastNotification(NotificationResources.WarningNfcIsNotPartOfTour, 3);
            }

            // Cleared after processing so the next tag read is treated as a free scan.
            _selectedNfcCheckpoint = null;
        }

        /// <summary>
        /// Runs the timestamp on the thread pool, then a continuation that runs whether or not the
        /// timestamp threw.
        /// </summary>
        private async Task ProcessTimeStampCheckpointTask(GuardTourCheckpointModel pendingCheckpoint)
        {
            await Task.Run(async () =>
            {
                await TimeStampCheckpointTask(pendingCheckpoint, TechnologyType.Nfc);
            }).ContinueWith(async (t) =>
            {
                // If _nfcTimestampedTask is not null, then the checkpoint timestamp was started with the "Timestamp" button rather than a physical NFC tag scan.
                // The NfcCheckpointTimestampedTask task needs to be completed when the NFC tag has been scanned so CompleteCheckpoint can continue.

                if (_nfcTimestampedTask != null)
                {
                    _nfcTimestampedTask.TrySetResult(true);
                    _nfcTimestampedTask = null;
                }
                else
                {
                    // A free scan of a checkpoint with a required technology that is still not
                    // completed pushes the technology list for the remaining technologies.
                    if (pendingCheckpoint.ScheduledLocation.RequiredTechnologyType != null && !pendingCheckpoint.Completed)
                    { 
                        await NavigateToTechnologyList(pendingCheckpoint);
                    }
                }
            });
        }
        
        /// <summary>
        /// Returns true when processing should stop after a message. Example: a selected checkpoint
        /// whose NFC id differs from the tag finishes the pending wait with false and warns. With
        /// nothing selected, the first uncompleted checkpoint for the tag is given back.
        /// </summary>
        private bool CheckNfcCheckpointLocation(LocationNfc foundNfc, 
            IEnumerable<GuardTourCheckpointModel> pendingCheckpoints, 
            out GuardTourCheckpointModel pendingCheckpoint)
        {
            // The selected checkpoint wins even if the tag maps to other checkpoints; without one,
            // the first uncompleted checkpoint with this NFC id is used, or null if all are done.
            pendingCheckpoint = _selectedNfcCheckpoint ?? pendingCheckpoints.FirstOrDefault(x => !x.Completed);

            if (_selectedNfcCheckpoint != null)
            {
                var foundNfcId = _selectedNfcCheckpoint.NfcId;
                _selectedNfcCheckpoint = null;

                if (foundNfcId != foundNfc.LocationNfcId)
                {
                    _nfcTimestampedTask.TrySetResult(false);
                    _nfcTimestampedTask = null;
                    WarningToastNotification(NotificationResources.WarningDidNotScanTheSelectedCheckpoint, 3);
                    return true;
                }
            }
            else if (pendingCheckpoints != null)
            {
                // All is true on an empty sequence, so a tag with no checkpoint in this tour also
                // shows the already-completed message.
                if (pendingCheckpoints.All(x => x.Completed == true))
                {
                    InfoToastNotification(NotificationResources.InfoCheckpointAlreadyCompleted, 3);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts from the first match. A selected checkpoint narrows it to that checkpoint's NFC
        /// id. Several matches are reduced to those still pending and then resolved by patrol
        /// status or by asking the guard. A null result, e.g. from an unmatched tag, shows the
        /// not-part-of-tour warning.
        /// </summary>
        private async Task<LocationNfc> FindCheckpointInNfcList(List<LocationNfc> sameNfcTextList)
        {
            var foundNfc = sameNfcTextList.FirstOrDefault();

            if (_selectedNfcCheckpoint != null)
            {
                foundNfc = sameNfcTextList.FirstOrDefault(x => x.LocationNfcId == _selectedNfcCheckpoint.NfcId);
            }
            else if (sameNfcTextList.Count > 1)
            {
                var nfcList = FillLocationNfcs(sameNfcTextList);

                if (nfcList.Count == 1)
                {
                    foundNfc = nfcList.FirstOrDefault();
                }
                else if (nfcList.Count > 1)
                {
                    // As with barcodes, patrol status id 6 takes the first candidate without
                    // asking the guard.
                    if (Parent.GuardTourPatrol.GuardPatrolStatusId == 6)
                    {
                        foundNfc = nfcList.FirstOrDefault();
                    }
                    else
                    {
                        var checkpontSelected = await DisplayActionSheet("Select a checkpoint", "Cancel", null, nfcList.Select(x => x.Name).ToArray());
                        if (checkpontSelected == null || checkpontSelected.Equals("Cancel"))
                        {
                            return null;
                        }

                        foundNfc = nfcList.FirstOrDefault(x => x.Name.Equals(checkpontSelected));
                    }
                }
                else
                {
                    InfoToastNotification(NotificationResources.InfoCheckpointAlreadyCompleted, 3);
                    return null;
                }
            }

            if (foundNfc == null)
            {
                WarningToastNotification(NotificationResources.WarningNfcIsNotPartOfTour, 3);
            }

            return foundNfc;
        }

        /// <summary>
        /// Keeps each NFC id at most once and only when it still has an uncompleted checkpoint;
        /// unlike FillLocationBarcodes, ids are de-duplicated regardless of the
        /// duplicate-checkpoints setting.
        /// </summary>
        private List<LocationNfc> FillLocationNfcs(List<LocationNfc> sameNfcTextList)
        {
            var nfcList = new List<LocationNfc>();

            foreach (var locationBarcode in sameNfcTextList)
            {
                var notCompletedCheckpoint = AllCheckpoints.FirstOrDefault(c => c.NfcId == locationBarcode.LocationNfcId && !c.Completed);

                if (notCompletedCheckpoint != null && !nfcList.Any(n => n.LocationNfcId == locationBarcode.LocationNfcId))
                {
                    nfcList.Add(locationBarcode);
                }
            }
            return nfcList;
        }
    }
}
