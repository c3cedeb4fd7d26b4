/*
 * Sends an alert-button notification to the server, attaching the device's GPS position and the
 * nearest registered Bluetooth beacon when they can be found. SendAlertButtonAsync throttles
 * repeat presses, then runs GetGeoLocation and GetBeacon at the same time and waits for both.
 * GetBeacon ranges every registered proximity UUID and polls SearchNearestKnownRangedBeacon until
 * a timeout, and GetNearestBeacon matches the ranged beacons against the beacons stored in SQLite.
 * The request carries an extra key header through a handler that is attached to the shared data
 * client only while the request runs.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Models;
using Common.Mobile.Core.Utilities;
using Plugin.Geolocator.Abstractions;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Notification;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class AlertButtonData : IAlertButtonData
    {
        /// <summary>
        /// Minimum number of seconds between two sends: with the default 5, a press at 10:00:00
        /// blocks any further press until 10:00:05.
        /// </summary>
        public int AlertButtonSendInterval { get; set; } = 5;
        /// <summary>
        /// Seconds that GetBeacon keeps polling for ranged beacons before it gives up.
        /// </summary>
        public int BeaconsRangingInterval { get; set; } = 7;
        /// <summary>
        /// Seconds that GetGeoLocation waits after GPS starts before it reads the last known
        /// position; zero or less skips the wait.
        /// </summary>
        public int GeoLocationRetrievalInterval { get; set; } = 7;

        /// <summary>
        /// Set while a beacon scan is running, so an overlapping GetBeacon call returns null at
        /// once instead of starting and stopping the same ranging regions a second time.
        /// </summary>
        private bool _rangingBeacons = false;

        private readonly IDataClient _dataClient;
        private readonly ILocationManager _locationManager;
        private readonly IBluetoothBeacon _bluetoothBeacon;
        private readonly IUserData _userData;
        private readonly ILocationBeaconData _locationBeaconData;

        /// <summary>
        /// Starts at MinValue so the first press is never throttled.
        /// </summary>
        private DateTime _lastAlertButtonSentDate = DateTime.MinValue;
        
        private const string AlertButtonURL = "/api/AlertButtonNotification";
        public const string AlertButtonTag = "AlertButton";
        public const string AlertButtonLogId = "#### [ALERT-BUTTON] ";

        public AlertButtonData(IDataClient dataClient, ILocationManager locationManager, IBluetoothBeacon bluetoothBeacon, IUserData userData, ILocationBeaconData locationBeaconData)
        {
            _dataClient = dataClient;
            _locationManager = locationManager;
            _bluetoothBeacon = bluetoothBeacon;
            _userData = userData;
            _locationBeaconData = locationBeaconData;
        }

        public async Task<bool> SendAlertButtonAsync(Func<bool, Task> alertButtonSentCallback = null)
        {
            if (DateTime.Now < _lastAlertButtonSentDate.AddSeconds(AlertButtonSendInterval))
            {
                Log($"LAST ALERT SENT LESS THAN {AlertButtonSendInterval}s AGO -> SKIPPING");
                return false;
            }

            // Kept so the catch block can restore it, which means a failed attempt does not block
            // a retry for the whole interval.
            var lastAlertButtonSentDate = _lastAlertButtonSentDate;

            try
            {
                var stopWatch = new Stopwatch();
                stopWatch.Start();

                // Stamped before the long awaits below, so a second press during the several
                // seconds of GPS and beacon search is already throttled.
                _lastAlertButtonSentDate = DateTime.Now;

                // Both lookups start before either is awaited, so the total wait is about the
                // longer of the two intervals (7s with the defaults) rather than their sum.
                var positionTask = GetGeoLocation();
                var beaconTask = GetBeacon();
                var user = _userData.GetUser();
                var person = _userData.GetPerson();
                var loginData = _userData.GetMobileLogin();
                var alertButtonKey = loginData?.AlertButtonKey;

                await Task.WhenAll(positionTask, beaconTask);

                var position = positionTask.Result;
                var nearestKnownRangedBeacon = beaconTask.Result;

                string positionDetails = "N/A", beaconDetails = "N/A", personDetails = string.Empty;
                GeoPosition geoPosition = null;

                if (position is not null)
                {
                    positionDetails = $"({position.Latitude:0.######};{position.Longitude:0.######}) w/ {position.Accuracy:0.##}m acc.";
                    geoPosition = new GeoPosition
                    {
                        Accuracy = position.Accuracy,
                        Altitude = position.Altitude,
                        AltitudeAccuracy = position.AltitudeAccuracy,
                        Heading = position.Heading,
                        Latitude = position.Latitude,
                        Longitude = position.Longitude,
                        Speed = position.Speed,
                        Timestamp = position.Timestamp.ToString(System.Globalization.CultureInfo.InvariantCulture)
                    };
                }

                if (nearestKnownRangedBeacon is not null)
                {
                    beaconDetails = $"({nearestKnownRangedBeacon.ProximityUid}:{nearestKnownRangedBeacon.Major}:{nearestKnownRangedBeacon.Minor})";
                }

                if (person is not null)
                {
                    personDetails = $"{person.FirstName} {person.MiddleName} {person.LastName} {person.IdNumber}";
                }

                stopWatch.Stop();

                var message = $"[{stopWatch.ElapsedMilliseconds}ms] " +
                    $"ALERT BUTTON SENT FROM USER: {personDetails} -> GEOLOCATION: {positionDetails} -> BEACON: {beaconDetails}";

                Log(message);

                AlertButtonNotification alertButtonNotification = new AlertButtonNotification
                {
                    Recorder = user.Id.Value,
                    RecordDate = DateTime.Now,
                    GPSPosition = geoPosition,
                    LocationBeaconId = nearestKnownRangedBeacon?.LocationBeaconId,
                    LocationId = nearestKnownRangedBeacon?.LocationId
                };

                // The data client is shared, so the key header is added only to requests whose URI
                // contains the alert path, and only when the login supplied a non-blank key.
                EventHandler<System.Net.Http.HttpRequestMessage> onBeforeRequest = (sender, requestMessage) =>
                {
                    if (string.IsNullOrWhiteSpace(alertButtonKey) || !requestMessage.RequestUri.ToString().Contains(AlertButtonURL))
                        return;

                    requestMessage.Headers.Add("Alert-Button-Key", alertButtonKey);
                };
                _dataClient.OnBeforeRequest += onBeforeRequest;

                bool alertButtonSent = false;
                try
                {
                    var createResponse = await _dataClient.CreateAsync<ResponseDTO<AlertButtonNotification>>(AlertButtonURL, alertButtonNotification);
                    // Counts as accepted only when the server returns exactly one result; a null
                    // response or any other count gives false.
                    alertButtonSent = createResponse?.Results?.Count == 1;
                }
                finally
                {
                    // Detached in finally so the handler never outlives this request, whether the
                    // call succeeds or throws.
                    _dataClient.OnBeforeRequest -= onBeforeRequest;
                }

                if (alertButtonSentCallback is not null)
                    await alertButtonSentCallback(alertButtonSent);

                // True means an attempt was made; whether the server accepted it is passed only to
                // the callback.
                return true;
            }
            catch (Exception ex)
            {
                Log($"ERROR SENDING ALERT BUTTON -> {ex.Message}");
                Logger.Log(ex);

                _lastAlertButtonSentDate = lastAlertButtonSentDate;

                return false;
            }
        }

        /// <summary>
        /// Returns null when GPS is disabled, fails to start, or throws. Listening is started and
        /// stopped under the AlertButton tag. Because the flag starts as true, StopListening still
        /// runs in finally when StartListening itself throws.
        /// </summary>
        private async Task<Position> GetGeoLocation()
        {
            if (!_locationManager.GpsEnabled)
            {
                Log($"GPS IS DISABLED -> IGNORING USERS LOCATION");
                return null;
            }

            bool isGpsSupported = true;

            try
            {
                isGpsSupported = await _locationManager.StartListening(AlertButtonTag);

                if (isGpsSupported)
                {
                    if (GeoLocationRetrievalInterval > 0)
                        await Task.Delay(TimeSpan.FromSeconds(GeoLocationRetrievalInterval));

                    var position = _locationManager.LastKnownPosition;

                    Log($"RETRIEVED POSITION {position.Latitude:0.######};{position.Longitude:0.######} WITH ACCURACY {position.Accuracy:0.##}");
                    return position;
                }

                Log($"FAILED TO START GPS");
            }
            catch (Exception ex)
            {
                Log($"ERROR COMMUNICATING WITH GPS -> {ex.Message}");
                Logger.Log(ex);
            }
            finally
            {
                if (isGpsSupported)
                    await _locationManager.StopListening(AlertButtonTag);
            }

            return null;
        }

        /// <summary>
        /// Preference follows the order of rangedBeacons: the first ranged beacon whose UUID, major
        /// and minor all match a stored location beacon wins, and unknown beacons are skipped.
        /// </summary>
        private MobileLocationBeacon GetNearestBeacon(List<MobileBeacon> rangedBeacons)
        {
            List<MobileLocationBeacon> locationBeacons = _locationBeaconData.GetLocationBeaconsFromSQLite();

            //Find the first match since ranged beacons are ordered by proximity
            foreach (var beacon in rangedBeacons)
            {
                MobileLocationBeacon locationBeacon = locationBeacons.FirstOrDefault(p => p.ProximityUid == beacon.ProximityUuid &&
                    p.Major == beacon.Major &&
                    p.Minor == beacon.Minor);

                if (locationBeacon is not null)
                    return locationBeacon;
            }

            return null;
        }

        /// <summary>
        /// Rules out an overlapping scan, waits up to about 100ms more for Bluetooth, and gives up
        /// when no proximity UUIDs are stored. Every path out of the try, including an exception,
        /// stops all regions and clears _rangingBeacons.
        /// </summary>
        private async Task<MobileLocationBeacon> GetBeacon()
        {
            if (_rangingBeacons)
                return null;

            _rangingBeacons = true;

            //dirty fix, because ios might take some time to turn on bluetooth
            bool bluetoothOn = _bluetoothBeacon.BluetoothEnabled;
            if (!bluetoothOn)
            {
                await Task.Delay(100);
                bluetoothOn = _bluetoothBeacon.BluetoothEnabled;
            }

            if (!bluetoothOn)
            {
                Log($"BEACON SUPPORT IS DISABLED -> IGNORING BEACONS");
                _rangingBeacons = false;
                return null;
            }

            var proximityUuidList = _locationBeaconData.GetLocationBeaconProximityUuidsFromSQLite();

            if (!proximityUuidList.Any())
            {
                Log($"NO BEACONS REGISTERED -> IGNORING BEACONS");
                _rangingBeacons = false;
                return null;
            }

            try
            {
                for (int i = 0; i < proximityUuidList.Count; i++)
                {
                    // Each region is named by the tag plus its index, for example AlertButton0 and
                    // AlertButton1. The finally block rebuilds the same names to stop them. Major
                    // and minor are passed as 0.
                    _bluetoothBeacon.StartRangingRegion(Guid.Parse(proximityUuidList[i]), 0, 0, $"{AlertButtonTag}{i}");
                }

                MobileLocationBeacon nearestKnownRangedBeacon = null;
                // Uses UTC so the deadline compares with the UtcNow checks in the polling loop.
                DateTime timeout = DateTime.UtcNow.Add(TimeSpan.FromSeconds(BeaconsRangingInterval));

                nearestKnownRangedBeacon = await SearchNearestKnownRangedBeacon(nearestKnownRangedBeacon, timeout);

                if (nearestKnownRangedBeacon is not null)
                    Log($"USING BEACON {nearestKnownRangedBeacon.ProximityUid} : {nearestKnownRangedBeacon.Major} : {nearestKnownRangedBeacon.Minor}");
                else
                    Log($"NO BEACONS WERE FOUND");

                return nearestKnownRangedBeacon;
            }
            catch (Exception ex)
            {
                Log($"ERROR COMMUNICATING WITH BEACONS -> {ex.Message}");
                Logger.Log(ex);
            }
            finally
            {
                for (int i = 0; i < proximityUuidList.Count; i++)
                {
                    // TryParse is used here because a malformed UUID may have made Guid.Parse
                    // throw partway through the start loop, and the cleanup must still stop every
                    // region it can.
                    if (Guid.TryParse(proximityUuidList[i], out var proximityUuid))
                        _bluetoothBeacon.StopRangingRegion(proximityUuid, 0, 0, $"{AlertButtonTag}{i}");
                }

                _rangingBeacons = false;
            }

            return null;
        }

        /// <summary>
        /// Polls every 300ms and always scans at least once, because the timeout is checked after
        /// the scan. With a 7s interval that comes to roughly two dozen scans. The result of the
        /// latest non-empty scan replaces the earlier one, so a scan with only unknown beacons sets
        /// it back to null. Empty scans leave it unchanged.
        /// </summary>
        private async Task<MobileLocationBeacon> SearchNearestKnownRangedBeacon(MobileLocationBeacon nearestKnownRangedBeacon, DateTime timeout)
        {
            while (true)
            {
                // Sorted by BeaconProximity ascending, so GetNearestBeacon sees the lowest
                // proximity value first.
                var beaconsInRange = _bluetoothBeacon.GetBeaconsInRangeList().OrderBy(x => x.BeaconProximity).ToList();

                if (beaconsInRange.Any())
                    nearestKnownRangedBeacon = GetNearestBeacon(beaconsInRange);


                if (DateTime.UtcNow >= timeout)
                    break;


                await Task.Delay(300);
            }
            return nearestKnownRangedBeacon;
        }

        private void Log(string message)
        {
        }
    }
}
