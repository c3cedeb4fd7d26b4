/*
 * Starts and stops device location tracking for named callers, and keeps it on while at least one
 * caller key is active. On Android it drives a foreground service; on other platforms it restarts
 * a GPS listener with a fixed request. The first RunGpsManager call subscribes to offline, server
 * availability, authentication and connectivity events. Each event re-evaluates those conditions:
 * when one fails, active keys are moved to a backup dictionary and tracking stops; when all hold
 * again, the keys are restored and started. Dispose removes the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Plugin.Connectivity.Abstractions;
using Shiny.Locations;
using Xamarin.Forms;

namespace Common.Mobile.Core
{
    public class GpsService : IGpsService, IDisposable
    {
        private readonly IGpsManager          _gpsManager;
        private readonly IOfflineManager      _offlineManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IConnectivity        _connectivityManager;
        private readonly IDeviceManager       _deviceManager;
        private readonly IGpsForegroundServiceManager _gpsForegroundServiceManager;
        private readonly ILocationManager     _locationManager;

        /// <summary>
        /// Set by the first RunGpsManager call and never reset, so the four event handlers are
        /// attached only once; until then IsRunning reports false.
        /// </summary>
        private bool _initialized;
        private bool _disposedValue;

        public bool IsRunning
        {
            get
            {
                // On Android only the foreground service state counts; elsewhere the listener must
                // also be listening.
                if (!_locationManager.GpsEnabled || !_initialized)
                {
                    return false;
                }

                if (_deviceManager.IsAndroid)
                {
                    return _gpsForegroundServiceManager.IsRunning;
                }

                return _locationManager.GpsEnabled && _gpsManager.IsListening;
            }
        }

        /// <summary>
        /// Only the keys matter: every value added here is null, and backup and restore copy the
        /// values as they are.
        /// </summary>
        private readonly Dictionary<string, EventHandler> _subscriptions = new Dictionary<string, EventHandler>();
        /// <summary>
        /// Keys set aside while a condition for tracking fails; RefreshGpsManager moves them back
        /// once all conditions hold.
        /// </summary>
        private Dictionary<string, EventHandler> _previousSubscriptions = new Dictionary<string, EventHandler>();

        public GpsService(IGpsManager               gpsManager,
                          IOfflineManager           offlineManager,
                          IAuthenticationManager    authenticationManager,
                          IConnectivity             connectivityManager,
                          IDeviceManager            deviceManager,
                          IGpsForegroundServiceManager gpsForegroundServiceManager,
                          ILocationManager          locationManager
            )
        {
            _gpsManager              = gpsManager;
            _offlineManager          = offlineManager;
            _authenticationManager   = authenticationManager;
            _connectivityManager     = connectivityManager;
            _deviceManager           = deviceManager;
            _gpsForegroundServiceManager = gpsForegroundServiceManager;
            _locationManager         = locationManager;
        }

        public async Task RunGpsManager(string key)
        {
            // With location disabled nothing starts, but the key is still registered below, so a
            // later refresh can start it.
            if (_locationManager.GpsEnabled)
            {
                if (_deviceManager.IsAndroid)
                {
                    if (!_gpsForegroundServiceManager.IsRunning)
                    {
                        _gpsForegroundServiceManager.StartService();
                    }
                }
                else
                {
                    // The listener is stopped before it is started again, so each call restarts it
                    // with the request from BuildRequest.
                    if (_gpsManager.IsListening)
                    {
                        await _gpsManager.StopListener();
                    }

                    await _gpsManager.StartListener(BuildRequest());
                }
            }

            // A key that is already active is left as it is, so repeated calls with the same key
            // register it once.
            if (!_subscriptions.ContainsKey(key))
            {
                _subscriptions.Add(key, null);
                // Keeps a key in at most one dictionary; otherwise a later StopGpsManager(key)
                // would remove only the active entry, and RestoreSubscriptions would bring the key
                // back from the backup.
                _previousSubscriptions.Remove(key);
            }

            if (!_initialized)
            {
                _initialized = true;

                _offlineManager.OfflineModeChanged += HandleOfflineModeChangedToGeoMapping;
                _authenticationManager.ServerUnavailableChanged += HandleServerAvailableChangedToGeoMapping;
                _authenticationManager.AuthenticationChanged += HandleAuthenticationChangedToGeoMapping;
                _connectivityManager.ConnectivityChanged += HandleConnectivityChangedToGeoMapping;
            }
        }

        /// <summary>
        /// With a null key, every active key is stopped one by one and the backup is emptied. Only
        /// the call that removes the last key reaches the hardware stop below.
        /// </summary>
        public async Task StopGpsManager(string key = null)
        {
            if (key == null)
            {
                foreach (var item in new List<string>(_subscriptions.Keys))
                {
                    await StopGpsManager(item);
                }

                _previousSubscriptions.Clear();
            }
            else
            {
                // A key that is not active may still wait in the backup, so it is dropped there too.
                if (!_subscriptions.Remove(key))
                {
                    _previousSubscriptions.Remove(key);
                }
            }

            // The hardware stays on while any key remains, so stopping one of two keys changes
            // nothing on the device.
            if (_subscriptions.Count > 0)
            {
                return;
            }

            if (_deviceManager.IsAndroid)
            {
                if (_gpsForegroundServiceManager.IsRunning)
                {
                    _gpsForegroundServiceManager.StopService();
                }
            }
            else if (_gpsManager.IsListening)
            {
                await _gpsManager.StopListener();
            }
        }

        private GpsRequest BuildRequest()
        {
            // Background updates are requested only on iOS, with a 10 second interval and a 7
            // second throttled interval.
            return new GpsRequest
            {
                UseBackground = _deviceManager.IsiOS,
                Priority = GpsPriority.Normal,
                Interval = TimeSpan.FromSeconds(10),
                ThrottledInterval = TimeSpan.FromSeconds(7)
            };
        }

        /// <summary>
        /// All four handlers ignore their arguments and re-check every condition through
        /// RefreshGpsManager.
        /// </summary>
        private async void HandleServerAvailableChangedToGeoMapping(object sender, bool e)
        {
            await RefreshGpsManager();
        }

        private async void HandleConnectivityChangedToGeoMapping(object sender, ConnectivityChangedEventArgs e)
        {
            await RefreshGpsManager();
        }

        private async void HandleOfflineModeChangedToGeoMapping(object sender, EventArgs e)
        {
            await RefreshGpsManager();
        }

        private async void HandleAuthenticationChangedToGeoMapping(object sender, EventArgs e)
        {
            await RefreshGpsManager();
        }

        /// <summary>
        /// Example: keys A and B are active and connectivity is lost. Both are backed up, then A
        /// and B are stopped, and only after B is the hardware stopped. When connectivity returns,
        /// A and B are restored and run again. On non-Android platforms the listener is restarted
        /// once per key.
        /// </summary>
        private async Task RefreshGpsManager()
        {
            if (ShouldRunGpsManager())
            {
                RestoreSubscriptions();

                // The keys are copied first, so changes to the dictionary during the awaits don't
                // affect the enumeration.
                foreach (var subscription in new List<string>(_subscriptions.Keys))
                {
                    await RunGpsManager(subscription);
                }
            }
            else
            {
                // The backup must happen before the stops, because StopGpsManager removes each key
                // from the active dictionary.
                BackupSubscriptions();

                foreach (var item in new List<string>(_subscriptions.Keys))
                {
                    await StopGpsManager(item);
                }
            }
        }

        private bool ShouldRunGpsManager()
        {
            // Tracking runs only when the user is authenticated, the device is connected, offline
            // mode is off and the server is available.
            return _authenticationManager.IsAuthenticated && _connectivityManager.IsConnected && !_offlineManager.IsOfflineMode && !_authenticationManager.IsServerUnavailable;
        }

        private void BackupSubscriptions()
        {
            if (_subscriptions.Count == 0)
            {
                return;
            }

            foreach (var item in _subscriptions)
            {
                // If a key is already in the backup, its value is overwritten rather than added,
                // so Add never meets a duplicate key.
                if (_previousSubscriptions.ContainsKey(item.Key))
                {
                    _previousSubscriptions[item.Key] = item.Value;
                }
                else
                {
                    _previousSubscriptions.Add(item.Key, item.Value);
                }
            }
        }

        private void RestoreSubscriptions()
        {
            if (_previousSubscriptions.Count == 0)
            {
                return;
            }

            foreach (var item in _previousSubscriptions)
            {
                if (_subscriptions.ContainsKey(item.Key))
                {
                    _subscriptions[item.Key] = item.Value;
                }
                else
                {
                    _subscriptions.Add(item.Key, item.Value);
                }
            }

            // The backup is cleared after the merge, so a key stopped later is not brought back by
            // the next refresh.
            _previousSubscriptions.Clear();
        }


        /// <summary>
        /// The handlers are detached only when disposing is true, and only once. Tracking itself is
        /// not stopped here; StopGpsManager does that.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _offlineManager.OfflineModeChanged -= HandleOfflineModeChangedToGeoMapping;
                    _authenticationManager.ServerUnavailableChanged -= HandleServerAvailableChangedToGeoMapping;
                    _connectivityManager.ConnectivityChanged -= HandleConnectivityChangedToGeoMapping;
                    _authenticationManager.AuthenticationChanged -= HandleAuthenticationChangedToGeoMapping;
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, but the call keeps the usual pattern for subclasses
            // that might add one.
            GC.SuppressFinalize(this);
        }
    }
}
