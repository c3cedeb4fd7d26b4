/*
 * Shares one geolocator subscription among keyed listeners. StartListening registers a callback
 * under a key and starts the geolocator only if it is not already listening. StopListening removes
 * a key and stops the geolocator once no keys remain. Position updates are dropped while offline
 * mode is on; otherwise they update LastKnownPosition and go to every non-null registered
 * callback. PauseListening and ResumeListening stop and restart the geolocator without touching
 * the registrations, and every start first passes through RequestPermission, which records its
 * one-time dialogs in application settings.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Resources;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TinyIoC;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace TELRETIA.Mobile.Core
{
    public class LocationManager : ILocationManager
    {
        private readonly IGeolocator _geolocator;
        private readonly Xamarin.Essentials.Interfaces.IPermissions _permissions;
        private readonly IDeviceManager _deviceManager;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IOfflineManager _offlineManager;

        /// <summary>
        /// Maps each listener key to its callback. A null callback is allowed and still counts the
        /// key as an active listener.
        /// </summary>
        private readonly Dictionary<string, EventHandler<PositionEventArgs>> _handlers;

        /// <summary>
        /// Starts as a default Position rather than null, so readers before the first fix see that
        /// default.
        /// </summary>
        public Position LastKnownPosition { get; private set; }

        public bool GpsEnabled => this._geolocator.IsGeolocationAvailable && this._geolocator.IsGeolocationEnabled;

        public LocationManager(IGeolocator geolocator, IPermissions permissions, IDeviceManager deviceManager, IApplicationSettings applicationSettings, IOfflineManager offlineManager)
        {
            this._geolocator = geolocator;
            this._permissions = permissions;
            this._deviceManager = deviceManager;
            this._applicationSettings = applicationSettings;
            this._offlineManager = offlineManager;

            this._handlers = new Dictionary<string, EventHandler<PositionEventArgs>>();

            this.LastKnownPosition = new Position();
        }

        /// <summary>
        /// Registers the key with no callback, which still keeps the geolocator running until
        /// StopListening is called with the same key.
        /// </summary>
        public async Task<bool> StartListening(string listenerKey)
        {
            return await StartListening(listenerKey, null);
        }

        public async Task<bool> StartListening(string listenerKey, EventHandler<PositionEventArgs> positionChangedHandler)
        {
            if (!await this.RequestPermission())
            {
                return false;
            }

            var backgroundUpdates = false;

            // A repeated key keeps its first callback, and the new one is ignored.
            if (!this._handlers.ContainsKey(listenerKey))
            {
                this._handlers.Add(listenerKey, positionChangedHandler);
            }

            // When another key has already started the geolocator, only the registration is added
            // and the settings below are not reapplied.
            if (this._geolocator.IsListening)
            {
                return await Task.FromResult(true);
            }

            // Accuracy in metres requested from the geolocator: 4 on Android, 20 elsewhere.
            this._geolocator.DesiredAccuracy = this._deviceManager.IsAndroid ? 4 : 20;
            // The handler is attached only on this not-yet-listening path, so a running geolocator
            // never gets it twice from here.
            this._geolocator.PositionChanged += this.HandlePositionChanged;

            var listenerSettings = new ListenerSettings
            {
                AllowBackgroundUpdates = backgroundUpdates,
                ActivityType = ActivityType.Fitness,
                DeferralDistanceMeters = null,
                DeferralTime = null,
                PauseLocationUpdatesAutomatically = false
            };

            //1 meter and every 1 second, without heading, and with listenerSettings
            return await this._geolocator.StartListeningAsync(TimeSpan.FromSeconds(1), 1, false, listenerSettings);
        }

        /// <summary>
        /// Keys stay registered so ResumeListening can restart later. With no keys registered it
        /// does nothing.
        /// </summary>
        public async Task PauseListening()
        {
            if (this._handlers.Count == 0)
            {
                return;
            }

            this._geolocator.PositionChanged -= this.HandlePositionChanged;

            await this._geolocator.StopListeningAsync();
        }

        /// <summary>
        /// Restarts with the same settings as StartListening. It is skipped when no key is
        /// registered, permission is refused or the geolocator is already listening.
        /// </summary>
        public async Task ResumeListening()
        {
            if (this._handlers.Count == 0)
            {
                return;
            }

            if (!await this.RequestPermission())
            {
                return;
            }

            if (this._geolocator.IsListening)
            {
                return;
            }

            // Re-attaches the handler that PauseListening detached.
            this._geolocator.PositionChanged += this.HandlePositionChanged;

            var listenerSettings = new ListenerSettings
            {
                AllowBackgroundUpdates = false,
                ActivityType = ActivityType.Fitness,
                DeferralDistanceMeters = null,
                DeferralTime = null,
                PauseLocationUpdatesAutomatically = false
            };

            //1 meter and every 1 second, without heading, and with listenerSettings
            await this._geolocator.StartListeningAsync(TimeSpan.FromSeconds(1), 1, false, listenerSettings);
        }


        /// <summary>
        /// An unknown key counts as success. The geolocator stops only when the last key is
        /// removed, and its stop result is returned.
        /// </summary>
        public async Task<bool> StopListening(string listenerKey)
        {
            if (!this._handlers.ContainsKey(listenerKey))
            {
                return await Task.FromResult(true);
            }

            this._handlers.Remove(listenerKey);

            if (this._handlers.Count == 0)
            {
                this._geolocator.PositionChanged -= this.HandlePositionChanged;
                return await this._geolocator.StopListeningAsync();
            }
            else
            {
                return await Task.FromResult(true);
            }
        }

        private void HandlePositionChanged(object sender, PositionEventArgs e)
        {
            if (this._offlineManager.IsOfflineMode)
            {
                return;
            }

            // A null position from the event is replaced by a default Position.
            this.LastKnownPosition = e.Position ?? new Position();

            //Make a copy to avoid errors when unsubscribing within the callback
            var itemListeners = new List<EventHandler<PositionEventArgs>>(this._handlers.Count);
            itemListeners.AddRange(this._handlers.Values);

            foreach (var positionChangedHandler in itemListeners)
            {
                // Keys registered without a callback are skipped.
                if (positionChangedHandler != null)
                {
                    positionChangedHandler(sender, e);
                }
            }
        }

        /// <summary>
        /// Returns true only when LocationWhenInUse ends up granted. Any exception is logged and
        /// reported as false.
        /// </summary>
        private async Task<bool> RequestPermission()
        {
            try
            {
                // Loaded first so the two flags reflect saved state before they are read.
                this._applicationSettings.Load();

                //First time for location permission
                var status = await this._permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                if (status != PermissionStatus.Granted)
                {
                    if (this._deviceManager.IsAndroid)
                    {
                        // The explanation dialog appears only on Android and only until a request
                        // has been recorded.
                        if (!this._applicationSettings.HasRequestedLocationUsage)
                        {
                            await this._deviceManager.DisplayAlert("Melberel Mobile", NotificationResources.InfoLocationPermissionRequest, "Continue");
                        }
                    }

                    // Saved before the system prompt, so the explanation is not shown again even
                    // if the request throws.
                    this._applicationSettings.HasRequestedLocationUsage = true;
                    this._applicationSettings.Save();

                    status = await _permissions.RequestAsync<Permissions.LocationWhenInUse>();
                }

                // The denial warning appears only on Android and only once, as tracked by
                // HasShownMissingLocationPermissionWarning.
                if ((this._deviceManager.IsAndroid && status != PermissionStatus.Granted) && (!this._applicationSettings.HasShownMissingLocationPermissionWarning))
                {
                    //android denied location
                    if (!await this._deviceManager.DisplayAlert("Melberel Mobile", NotificationResources.InfoLocationPermissionMissing, "Dismiss", "Review"))
                    {
                        // A false result from the alert opens the location settings.
                        this._applicationSettings.OpenLocationSettings();
                    }

                    this._applicationSettings.HasShownMissingLocationPermissionWarning = true;
                    this._applicationSettings.Save();
                }

                return status == PermissionStatus.Granted;

            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error trying to ask for Location permission", ex));
            }

            return false;
        }

    }
}
