using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Mobile.Core.Models;
namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Alert Button settings page view model.
    /// </summary>
    public class AlertButtonSettingsPageModel : TalroNorBasePageModel, IPageLifeCycleEventHandler, IDisposable
    {
        private readonly object _scannerLocker = new object();
        private readonly IBluetoothBeacon _bluetoothBeacon;
        private ObservableCollection<AlertButtonModel> _alertButtons = new ObservableCollection<AlertButtonModel>();
        private bool _isScanning;
        private bool _isRefreshing;
        private AlertButtonModel _selectedButton;
        private string _pairButtonText;

        #region Constructors

        public AlertButtonSettingsPageModel(IBluetoothBeacon bluetoothBeacon)
        {
            _bluetoothBeacon = bluetoothBeacon;

            //Related to Alertbutton plugin
            AlertButtonService.AlertDidConnect += HandleAlertButtonDidConnect;
            AlertButtonService.ScanStopped += HandleScanStopped;


            AlertButtonService.InitializeButtons();

            #region Initialize Commands

            PairButtonText = "Pair Button";

            CloseCommand = GetTapCommandAsync(async () =>
            {
                await PopModalPageModelAsync(null);
            });
            PairAlertButtonCommand = GetTapCommandAsync(ExecutePairAlertButton);
            RefreshCommand = GetTapCommand(ExecuteRefreshAlertButtons);
            DeleteAlertButtonCommand = GetTapCommand<AlertButtonModel>(ExecuteRemoveAlertButton);


            #endregion
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Alert buttons known to device
        /// </summary>
        public ObservableCollection<AlertButtonModel> AlertButtons
        {
            get => _alertButtons;
            set
            {
                if (_alertButtons == value) return;
                _alertButtons = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Indicates refreshing screen is active
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value) return;
                _isRefreshing = value;
                RaisePropertyChanged();
            }
        }

        public AlertButtonModel SelectedButton
        {
            get => _selectedButton;
            set
            {
                if (_selectedButton == value) return;
                _selectedButton = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Text displayed on the Pair Alert Button Button
        /// </summary>
        public string PairButtonText
        {
            get => _pairButtonText;
            set
            {
                if (_pairButtonText == value) return;
                _pairButtonText = value;
                RaisePropertyChanged();
            }
        }

        #endregion


        #region Commands

        public ICommand PairAlertButtonCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand DeleteAlertButtonCommand { get; }

        #endregion


        #region Page Model Life Cycle
        /// <inheritdoc />
        public void Init()
        {
            ExecuteRefreshAlertButtons();

        }


        #endregion



        #region Disposal

        private bool _disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose do nothing.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    AlertButtonService.AlertDidConnect -= HandleAlertButtonDidConnect;
                    AlertButtonService.ScanStopped -= HandleScanStopped;
                    // These removals cover the case where OnDisappearing never ran. For a standard
                    // event, removing a handler that is not attached does nothing.
                    AlertButtonService.AlertButtonClick -= AlertButtonTester;
                    AlertButtonService.AlertButtonDoubleClick -= AlertButtonTester;
                    AlertButtonService.AlertButtonHold -= AlertButtonTester;
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        public void OnAppearing()
        {
            // This runs without being awaited, so the page appears before the permission and
            // Bluetooth checks finish.
            _ = ValidateAlertButton();
            // The test handlers stay attached only while the page is visible, so button presses
            // elsewhere show no test toast.
            AlertButtonService.AlertButtonClick += AlertButtonTester;
            AlertButtonService.AlertButtonDoubleClick += AlertButtonTester;
            AlertButtonService.AlertButtonHold += AlertButtonTester;
        }

        public void OnDisappearing()
        {
            AlertButtonService.AlertButtonClick -= AlertButtonTester;
            AlertButtonService.AlertButtonDoubleClick -= AlertButtonTester;
            AlertButtonService.AlertButtonHold -= AlertButtonTester;
        }

        #region Private

        /// <summary>
        /// Toggles the Pairing State. On pair directive, an async command to start scanning is executed -
        /// otherwise scanning is stopped.
        /// </summary>
        /// <returns></returns>
        private async Task ExecutePairAlertButton()
        {
            // The same command toggles between starting and stopping the scan.
            if (_isScanning)
            {
                StopScanning();
                return;
            }

            // Location permission is checked before Bluetooth. A refusal returns without a toast.
            bool isPermitted = await RequestLocationPermission();
            if (!isPermitted)
                return;


            bool bluetoothEnabled = await IsBluetoothAllowedAndEnabled();
            if (!bluetoothEnabled)
            {
                ErrorToastNotification("Please turn on Location Services and Bluetooth to use Alert Buttons.", 3);
                return;
            }

            StartScanning();
        }


        /// <summary>
        /// Starts Button scanning. This will run for 30 seconds until a timer stops scanning. The user
        /// is also prompted via a toast notification to press and hold the button to pair the button.
        /// </summary>
        private void StartScanning()
        {
            // The flag and the service scan state change together under the same lock that
            // StopScanning uses.
            lock (_scannerLocker)
            {
                if (_isScanning)
                    return;

                _isScanning = true;
                AlertButtonService.StartScan();

                _ = InfoToastNotificationAsync("Scanning Buttons. Press and hold the Alert Button for at least 7 seconds to pair it.", 3);
                PairButtonText = "Scanning for Button...";
                // Returning false makes the timer fire once. If the scan was already stopped by a
                // pairing, the user or ScanStopped, the callback only hits the guard in
                // StopScanning.
                DeviceManager.StartTimer(TimeSpan.FromSeconds(30), () =>
                {
                    StopScanning();
                    return false;
                });
            }
        }


        /// <summary>
        /// Stops scanning for buttons.
        /// </summary>
        /// <param name="successfulPair">Indicates that the scanning is being stopped after
        /// a successful pair. This prevents an additional toast notification being shown</param>
        private void StopScanning(bool successfulPair = false)
        {
            lock (_scannerLocker)
            {
                // The guard lets the timer, the ScanStopped event, a pairing and a user tap all
                // call this, while only the first call refreshes and toasts. A reentrant call on
                // the same thread takes the lock again, which Monitor allows, and returns here
                // because the flag is already false.
                if (!_isScanning)
                    return;

                _isScanning = false;
                AlertButtonService.StopScan();

                ExecuteRefreshAlertButtons();

                if (!successfulPair)
                    _ = InfoToastNotificationAsync("Alert Button scanning stopped.", 3);


                PairButtonText = "Pair Button";
            }
        }


        /// <summary>
        /// Executes the refresh alert buttons.
        /// </summary>
        private void ExecuteRefreshAlertButtons()
        {
            // Clearing and refilling keeps the same collection instance, so existing bindings keep
            // working.
            AlertButtons.Clear();
            List<AlertButtonModel> foundButtons = AlertButtonService.GetKnownButtons();
            foreach (AlertButtonModel button in foundButtons)
            {
                AlertButtons.Add(button);
            }

            Console.WriteLine($"Refresh called, found {foundButtons.Count} buttons");
            // Resetting this ends the pull-to-refresh indicator after each reload.
            IsRefreshing = false;
        }

        /// <summary>
        /// Executes the removal of a alert button, based on the selected button.
        /// </summary>
        /// <param name="button"></param>
        private void ExecuteRemoveAlertButton(AlertButtonModel button)
        {
            // A null command parameter is ignored.
            if (button == null)
                return;


            string identifier = button.Id;
            AlertButtonService.RemoveButton(identifier);

            //The ListView is not using native view cells so it does not refresh, this is a quick fix
            AlertButtons = new ObservableCollection<AlertButtonModel>(AlertButtonService.GetKnownButtons());
        }


        /// <summary>
        /// Notifies the user a button was successfully paired up.
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void HandleAlertButtonDidConnect(object eventSender, AlertButtonEventArgs eventArgs)
        {
            // Only an id not already in the list counts as a new pairing, so a known button
            // reconnecting neither shows the toast nor stops the scan.
            if (AlertButtons.All(x => x.Id != eventArgs?.ButtonIdentifier))
            {
                SuccessToastNotification("Successfully paired with button", 3);
                ExecuteRefreshAlertButtons();
                // Passing true suppresses the "scanning stopped" toast, so a pairing shows only
                // the success toast. If no scan is running, the guard in StopScanning makes this
                // call do nothing.
                StopScanning(true);
            }
        }


        /// <summary>
        /// Handler for when the alert button scan stops.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleScanStopped(object sender, EventArgs e)
        {
            StopScanning();
        }


        /// <summary>
        /// Checks whether bluetooth is enabled on the device.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> IsBluetoothAllowedAndEnabled()
        {
            //Delay for 100ms. For some reason bluetooth will return "Off" then turn "On" rapidly when
            //iOS devices launch
            if (!_bluetoothBeacon.BluetoothEnabled)
                await Task.Delay(100);

            return _bluetoothBeacon.BluetoothEnabled;
        }

        /// <summary>
        /// Used to test the button in AlertButtons list. Displays a message on button press
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void AlertButtonTester(object sender, AlertButtonEventArgs eventArgs)
        {
            if (!eventArgs.Action.HasValue)
                return;

            // Each handled action fills the placeholder with its own word.
            string msg = "Button {0}";
            switch (eventArgs.Action.Value)
            {
                case AlertButtonEventArgs.AlertButtonAction.Click:
                    msg = string.Format(msg, "clicked!");
                    break;
                case AlertButtonEventArgs.AlertButtonAction.DoubleClick:
                    msg = string.Format(msg, "double clicked!");
                    break;
                case AlertButtonEventArgs.AlertButtonAction.Hold:
                    msg = string.Format(msg, "held!");
                    break;
            }

            SuccessToastNotification(msg, 3);
        }
        private async Task ValidateAlertButton()
        {

            bool isPermitted = await RequestLocationPermission();
            if (!isPermitted
                 ||
                 !await IsBluetoothAllowedAndEnabled())
            {
                // The warning shows only when at least one button is known. A null result counts
                // as none.
                if (AlertButtonService.InitializeButtons()?.Count > 0)
                {
                    await DisplayAlert("Alert Button", "Please turn on Location Services and Bluetooth to use the paired buttons", "Ok");
                }
            }


        }

        #endregion
    }
}
