/*
 * Drives the incident map from two sources: the incident list call and GPS readings. Init applies
 * the stored settings row and preferences, starts the GPS when tracking is on, subscribes, then
 * loads incidents. Each load rebuilds Incidents, CurrentIncident (matched by the stored incident
 * ID), the responder markers and lastly Pins. Each reading moves the user's marker, posts it while
 * tracking is on and sends a heartbeat whose reply replaces the stored user, incidents and
 * responders. Status changes hit the server, then the stored row, then reload. _isListening keeps
 * the subscriptions single across Init, OnAppearing and Unload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Handlers;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;
using Microsoft.AppCenter.Analytics;
using Prirotix.Mobile.Core.Interfaces.Services;
using Prirotix.Mobile.Core.Services;
using Prirotix.Mobile.Forms.Models;
using Prirotix.Mobile.Forms.Pages.Main;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Shiny.Locations;

namespace Prirotix.Mobile.Forms.PageModels.Main
{
    /// <summary>
    /// The incident map: the incident list, the user's current and viewed incident, the user's own
    /// marker and the other responders' to the current incident, map layers and location tracking
    /// (the device's GPS runs while tracking is on; each reading is reported, and a heartbeat goes
    /// with it).
    /// </summary>
    public class MainPageModel : BasePageModel, IPageLifeCycleEventHandler, ILowBatteryModeHandler
    {
        /// <summary>
        /// How far around a centred position the map shows.
        /// </summary>
        public static readonly Distance FocusDistance = Distance.FromMiles(1);

        private readonly IIncidentData _incidentData;
        private readonly IUserData _userData;
        private readonly IGpsListenerManager _gpsListenerManager;

        /// <summary>
        /// Stored by IUserData as an int and cast back in Init.
        /// </summary>
        private MapType _mapType;
        private Position _viewingPosition;
        /// <summary>
        /// Starts at one mile. Every centring resets it to FocusDistance.
        /// </summary>
        private Distance _viewingDistance = FocusDistance;
        private bool _isPanelExpanded;
        private bool _isLocationTrackingEnabled;
        private bool _isAlwaysPermissionDenied;
        private IncidentModel _currentIncident;
        private IncidentModel _viewingIncident;
        /// <summary>
        /// Set while the GPS and call-sign handlers are attached. StartListening and Unload use it
        /// so handlers are added once and removed once.
        /// </summary>
        private bool _isListening;
        /// <summary>
        /// Replaced as a whole by ShowResponders and cleared when there is no current incident.
        /// RefreshPins and OnMarkerClicked read it.
        /// </summary>
        private List<ResponderMarker> _responderMarkers = new List<ResponderMarker>();

        public MainPageModel() : this(DI.Get<IIncidentData>(), DI.Get<IUserData>(), DI.Get<IGpsListenerManager>())
        {
        }

        public MainPageModel(IIncidentData incidentData, IUserData userData, IGpsListenerManager gpsListenerManager)
        {
            _incidentData = incidentData;
            _userData = userData;
            _gpsListenerManager = gpsListenerManager;

            PanelHeaderTappedCommand = GetTapCommand(() => IsPanelExpanded = !IsPanelExpanded);
            // Only a bool true or the exact string "True" turns tracking on. Any other value turns
            // it off, including "true" in lower case, since Equals compares case-sensitively.
            ToggleLocationTrackingCommand = GetTapCommand<object>(parameter => SetLocationTracking(Equals(parameter, true) || Equals(parameter, "True")));
            OpenMapLayerOptionsCommand = GetTapCommandAsync(ExecuteOpenMapLayerOptionsCommand);
            CenterMapOnUserCommand = GetTapCommand(ExecuteCenterMapOnUserCommand);
            // Prefers the viewed incident. Nothing moves if the chosen incident has no position.
            CenterMapOnIncidentCommand = GetTapCommand(() => CenterOn(ViewingIncident ?? CurrentIncident));
            IncidentSelectedCommand = GetTapCommand<IncidentModel>(ExecuteIncidentSelectedCommand);
            // The ViewingIncident setter then re-centres on the current incident.
            StopViewingCommand = GetTapCommand(() => ViewingIncident = null);
            // Both status buttons go through UpdateStatusAsync, differing only in the status key
            // sent.
            RespondingButtonCommand = GetTapCommandAsync<IncidentModel>(incident => UpdateStatusAsync(incident, IncidentModel.RespondingStatus));
            StagedButtonCommand = GetTapCommandAsync<IncidentModel>(incident => UpdateStatusAsync(incident, IncidentModel.StagingStatus));
            LeaveIncidentCommand = GetTapCommandAsync(ExecuteLeaveIncidentCommand);
            OpenMapCommand = GetTapCommandAsync<IncidentModel>(ExecuteOpenMapCommand);
            OpenPrivacySettingsCommand = GetTapCommand(() => ApplicationSettings.OpenLocationSettings());
        }

        #region Bound properties

        public string Title => "Prirotix";

        public ObservableRangeCollection<IncidentModel> Incidents { get; } = new ObservableRangeCollection<IncidentModel>();

        public ObservableRangeCollection<Pin> Pins { get; } = new ObservableRangeCollection<Pin>();

        public CurrentUserMarker UserMarker { get; } = new CurrentUserMarker();

        public MapType MapType
        {
            get => _mapType;
            set
            {
                _mapType = value;
                RaisePropertyChanged(nameof(MapType));
            }
        }

        public Position ViewingPosition
        {
            get => _viewingPosition;
            set
            {
                _viewingPosition = value;
                RaisePropertyChanged(nameof(ViewingPosition));
            }
        }

        public Distance ViewingDistance
        {
            get => _viewingDistance;
            set
            {
                _viewingDistance = value;
                RaisePropertyChanged(nameof(ViewingDistance));
            }
        }

        /// <summary>
        /// The incident panel covers the map when expanded; collapsed it sits in the bottom row.
        /// </summary>
        public bool IsPanelExpanded
        {
            get => _isPanelExpanded;
            set
            {
                _isPanelExpanded = value;
                RaisePropertyChanged(nameof(IsPanelExpanded));
                RaisePropertyChanged(nameof(BottomPanelRow));
                RaisePropertyChanged(nameof(BottomPanelRowSpan));
            }
        }

        /// <summary>
        /// Expanded means row 0 with span 3, covering all three rows. Collapsed means row 2 with
        /// span 1.
        /// </summary>
        public int BottomPanelRow => IsPanelExpanded ? 0 : 2;

        public int BottomPanelRowSpan => IsPanelExpanded ? 3 : 1;

        public bool IsLocationTrackingEnabled
        {
            get => _isLocationTrackingEnabled;
            set
            {
                // Only records and raises the value. SetLocationTracking is what starts or stops
                // the GPS.
                _isLocationTrackingEnabled = value;
                RaisePropertyChanged(nameof(IsLocationTrackingEnabled));
            }
        }

        public bool IsAlwaysPermissionDenied
        {
            get => _isAlwaysPermissionDenied;
            set
            {
                _isAlwaysPermissionDenied = value;
                RaisePropertyChanged(nameof(IsAlwaysPermissionDenied));
            }
        }

        public string MissingGpsPermissionText => "Prirotix needs your location at all times to track you on an incident. Allow location access \"All the time\" in the privacy settings.";

        /// <summary>
        /// The incident the user is on.
        /// </summary>
        public IncidentModel CurrentIncident
        {
            get => _currentIncident;
            set
            {
                // Unlike ViewingIncident, this setter does not move the map.
                _currentIncident = value;
                RaiseIncidentPanelChanged();
            }
        }

        /// <summary>
        /// Another incident the user is looking at; the current one then shows only its name.
        /// </summary>
        public IncidentModel ViewingIncident
        {
            get => _viewingIncident;
            set
            {
                _viewingIncident = value;
                RaiseIncidentPanelChanged();
                // Clearing the viewed incident falls back to the current one. CenterOn leaves the
                // map alone when that incident has no position.
                CenterOn(value ?? CurrentIncident);
            }
        }

        public bool IsCurrentPanelHeaderVisible => CurrentIncident != null;

        public bool IsViewingPanelHeaderVisible => ViewingIncident != null;

        public bool IsNoIncidentVisible => CurrentIncident == null;

        public bool IsCurrentIncidentDetailsVisible => ViewingIncident == null;

        /// <summary>
        /// True when the shown incident (viewed, else current) has coordinates.
        /// </summary>
        public bool IsIncidentFocused => (ViewingIncident ?? CurrentIncident)?.Position != null;

        /// <summary>
        /// The viewed incident's header comes first when there is one.
        /// </summary>
        public int ViewingIncidentRow => 0;

        /// <summary>
        /// A viewed incident takes row 0, which pushes the current incident's header to row 1.
        /// </summary>
        public int CurrentIncidentRow => ViewingIncident != null ? 1 : 0;

        #endregion

        #region Commands

        public ICommand PanelHeaderTappedCommand { get; }
        public ICommand ToggleLocationTrackingCommand { get; }
        public ICommand OpenMapLayerOptionsCommand { get; }
        public ICommand CenterMapOnUserCommand { get; }
        public ICommand CenterMapOnIncidentCommand { get; }
        public ICommand IncidentSelectedCommand { get; }
        public ICommand StopViewingCommand { get; }
        public ICommand RespondingButtonCommand { get; }
        public ICommand StagedButtonCommand { get; }
        public ICommand LeaveIncidentCommand { get; }
        public ICommand OpenMapCommand { get; }
        public ICommand OpenPrivacySettingsCommand { get; }

        #endregion

        #region Life cycle

        /// <summary>
        /// Shows the stored user and settings (tracking on runs the GPS), then loads the incidents.
        /// </summary>
        public async Task Init(object data = null)
        {
            // Null when no settings row exists. The user's marker is then not set up.
            var settings = _userData.GetUserSettingsFromSqlite();
            // A missing tracking preference counts as off.
            IsLocationTrackingEnabled = _userData.IsLocationTrackingEnabled ?? false;
            MapType = (MapType)_userData.MapType;

            if (settings != null)
            {
                // A stored position needs both coordinates. Otherwise the marker gets a default
                // Position, which is latitude 0 and longitude 0.
                var position = settings.Latitude.HasValue && settings.Longitude.HasValue
                    ? new Position(settings.Latitude.Value, settings.Longitude.Value)
                    : new Position();
                UserMarker.SetupUser(settings.Name, settings.CallSign, position);
                UserMarker.UpdateTracking(IsLocationTrackingEnabled);
            }

            if (IsLocationTrackingEnabled)
            {
                // GpsServiceKey.Prirotix is the same key SetLocationTracking stops with.
                await DI.Get<IGpsService>().RunGpsManager(GpsServiceKey.Prirotix);
            }

            // Listening starts before the first load, so readings during the incident call are
            // already handled.
            StartListening();
            await RefreshIncidentsAsync();
        }

        public void OnAppearing()
        {
            // Re-attaches handlers after an Unload and does nothing if they are still attached.
            // The permission check is not awaited. It only updates IsAlwaysPermissionDenied when
            // it completes.
            StartListening();
            CheckLocationPermissionAsync().FireAndForgetSafe();
        }

        public void OnDisappearing()
        {
        }

        /// <summary>
        /// Stops reporting positions (the page is being dropped).
        /// </summary>
        public Task Unload()
        {
            // Detaching only when attached avoids a second removal. A later StartListening can
            // attach again.
            if (_isListening)
            {
                _gpsListenerManager.OnReading -= OnGpsReading;
                MessagingCenter.Unsubscribe<CallSignPopupPageModel, string>(this, CallSignPopupPageModel.CallSignChangedMessage);
                _isListening = false;
            }

            return Task.CompletedTask;
        }

        #endregion

        /// <summary>
        /// Loads the incidents and finds the user's current one; a failed call keeps what is shown.
        /// </summary>
        public async Task RefreshIncidentsAsync()
        {
            // A null reply counts as failure. Without a message the failure is silent.
            var response = await _incidentData.GetAllIncidents();
            if (response?.Success != true)
            {
                if (!string.IsNullOrWhiteSpace(response?.Message))
                {
                    ErrorToastNotification(response.Message);
                }

                return;
            }

            // Missing Data is passed as null, which ShowIncidents treats as an empty list.
            ShowIncidents(response.Data?.Incidents);
            // Responders load after incidents because they need CurrentIncident. Pins are built
            // last because they read both.
            await RefreshRespondersAsync();
            RefreshPins();
        }

        /// <summary>
        /// Shows the incidents and finds the user's current one among them.
        /// </summary>
        private void ShowIncidents(Core.Dto.Incident[] serverIncidents)
        {
            var settings = _userData.GetUserSettingsFromSqlite();
            // The stored int ID becomes text to compare with the server's string IDs. For example,
            // 42 matches Id "42".
            var currentId = settings?.IncidentId?.ToString();
            // Only the current incident carries the user's status, mapped by ToStatusKey. A stored
            // "On-Scene" becomes "staging".
            var incidents = (serverIncidents ?? new Core.Dto.Incident[0])
                            .Select(x => new IncidentModel(x, x.Id == currentId ? IncidentModel.ToStatusKey(settings?.Status) : null))
                            .ToList();

            Incidents.ReplaceRange(incidents);
            // Null when the stored incident is not in the new list.
            CurrentIncident = incidents.FirstOrDefault(x => x.Id == currentId);
            if (ViewingIncident != null)
            {
                // The viewed incident is re-found by ID in the new list and becomes null if it is
                // gone. The field is written directly to skip the setter's re-centring, so a
                // refresh does not move the map.
                _viewingIncident = incidents.FirstOrDefault(x => x.Id == ViewingIncident.Id);
                RaiseIncidentPanelChanged();
            }
        }

        /// <summary>
        /// The other responders to the user's current incident, each on its marker; those without a
        /// position have no place on the map. A failed call keeps the markers shown.
        /// </summary>
        private async Task RefreshRespondersAsync()
        {
            if (CurrentIncident == null)
            {
                // The markers disappear from the map at the next RefreshPins.
                _responderMarkers.Clear();
                return;
            }

            var response = await _incidentData.GetAllOthersRespondersbyIncident(CurrentIncident.Id);
            if (response?.Success == true)
            {
                ShowResponders(response.Data?.Responders);
            }
        }

        private void ShowResponders(Core.Dto.Responder[] responders)
        {
            // Only responders with both coordinate strings non-empty get a marker.
            _responderMarkers = (responders ?? new Core.Dto.Responder[0])
                                .Where(x => !string.IsNullOrEmpty(x.Latitude) && !string.IsNullOrEmpty(x.Longitude))
                                .Select(x => new ResponderMarker(x))
                                .ToList();
        }

        /// <summary>
        /// Tells the server the network, the current incident, tracking, the battery level (in per
        /// cent) and the application state; its reply brings the user as the server has it (onto the
        /// stored row and the user's marker), the incidents and the other responders to the current
        /// incident.
        /// </summary>
        private async Task SendHeartbeatAsync()
        {
            // The flags are sent as "1" or "0", and the incident ID is null when there is no
            // current incident. Battery is ChargeLevel times 100, rounded: 0.456 becomes "46".
            var response = await _incidentData.SendHeartbeat(
                ConnectivityManager.IsConnected ? "1" : "0",
                CurrentIncident?.Id,
                IsLocationTrackingEnabled ? "1" : "0",
                Math.Round(DI.Get<IBattery>().ChargeLevel * 100).ToString(CultureInfo.InvariantCulture),
                ApplicationSettings.State.ToString());
            if (response?.Success != true || response.Data == null)
            {
                return;
            }

            // The reply updates bound collections and properties, so it is applied on the UI
            // thread.
            await DeviceManager.RunOnUiThreadAsync(() =>
            {
                // The first user in the reply is taken as the signed-in user.
                var user = response.Data.Users?.FirstOrDefault();
                if (user != null)
                {
                    // The stored row must be updated before ShowIncidents, which reads the
                    // incident ID and status from it to pick the current incident.
                    _userData.UpdateUserDataToSqlite(user);
                    UserMarker.UpdateCallSign(user.CallSign);
                }

                ShowIncidents(response.Data.Incidents);
                // Responders from the reply are dropped when the new list leaves no current
                // incident.
                ShowResponders(CurrentIncident != null ? response.Data.Responders : null);
                RefreshPins();
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// The user's own marker opens the logout popup (with the call sign change); another
        /// responder's shows who it is and when its position was last updated.
        /// </summary>
        private void OnMarkerClicked(object sender, PinClickedEventArgs e)
        {
            // The user's marker is found by comparing the sender with its pin.
            if (sender == UserMarker.Pin)
            {
                PopupNavigation.PushAsync(ResolvePageModel<LogoutPopupPageModel>() as PopupPage).FireAndForgetSafe();
                return;
            }

            // Any other pin is looked up among the responder markers. Incident pins match none and
            // do nothing.
            var responder = _responderMarkers.FirstOrDefault(x => x.Pin == sender)?.Responder;
            if (responder != null)
            {
                // LogoutPopupPageModel is used here only as a holder for name, call sign and
                // formatted date for the responder popup.
                var details = new LogoutPopupPageModel { UserFullName = responder.Name, CallSign = responder.CallSign };
                // Parsed with the current culture. Text that fails to parse leaves the date unset.
                if (DateTime.TryParse(responder.CoordinateTimestamp, out var updated))
                {
                    details.FormattedDateString = details.FormatDateString(updated);
                }

                PopupNavigation.PushAsync(new OtherResponderPopupPage { BindingContext = details }).FireAndForgetSafe();
            }
        }

        public async Task ShowLowBatteryPrompt()
        {
            // Without tracking there is nothing to turn off, so no prompt appears.
            if (!IsLocationTrackingEnabled)
            {
                return;
            }

            if (await DisplayConfirmation("Low battery", "Your battery is low. Turn location tracking off to save battery?", "Turn off", "Keep on"))
            {
                SetLocationTracking(false);
            }
        }

        /// <summary>
        /// Tracking on runs the device's GPS for Prirotix, off stops it (the GPS runs on while
        /// another product's key holds it).
        /// </summary>
        private void SetLocationTracking(bool isEnabled)
        {
            // Starting or stopping is not awaited. The flags and marker below change at once,
            // whatever the outcome.
            var gpsService = DI.Get<IGpsService>();
            (isEnabled ? gpsService.RunGpsManager(GpsServiceKey.Prirotix) : gpsService.StopGpsManager(GpsServiceKey.Prirotix)).FireAndForgetSafe();
            // Persists the preference that Init reads next time.
            _userData.IsLocationTrackingEnabled = isEnabled;
            IsLocationTrackingEnabled = isEnabled;
            UserMarker.UpdateTracking(isEnabled);
            Analytics.TrackEvent(isEnabled ? "Prirotix Location Tracking On" : "Prirotix Location Tracking Off");
        }

        private async Task ExecuteOpenMapLayerOptionsCommand()
        {
            // The sheet lists the MapType names. Cancel or dismissal gives text that parses as no
            // name, so nothing changes.
            var names = Enum.GetNames(typeof(MapType));
            var choice = await DisplayActionSheet("Map layers", "Cancel", null, names);
            if (Enum.TryParse(choice, out MapType mapType))
            {
                MapType = mapType;
                _userData.MapType = (int)mapType;
            }
        }

        private void ExecuteCenterMapOnUserCommand()
        {
            // Requires a set-up marker with a valid position, so a default position is never
            // centred on.
            if (UserMarker.Pin != null && UserMarker.HasValidPosition())
            {
                ViewingDistance = FocusDistance;
                ViewingPosition = UserMarker.Pin.Position;
            }
        }

        private void ExecuteIncidentSelectedCommand(IncidentModel incident)
        {
            if (incident == null)
            {
                return;
            }

            IsPanelExpanded = false;
            // Selecting the current incident clears the viewed one instead of viewing it.
            ViewingIncident = incident.Id == CurrentIncident?.Id ? null : incident;
        }

        /// <summary>
        /// Responding or staging makes the incident the user's current one.
        /// </summary>
        private async Task UpdateStatusAsync(IncidentModel incident, string status)
        {
            if (incident == null)
            {
                return;
            }

            // Joining is called only when the incident is not already current. A failed join stops
            // before the status update.
            if (CurrentIncident?.Id != incident.Id)
            {
                var currentResponse = await _incidentData.CurrentIncidentUpdate(incident.Id);
                if (currentResponse?.Success != true)
                {
                    ErrorToastNotification(currentResponse?.Message ?? "Unable to join the incident.");
                    return;
                }
            }

            var statusResponse = await _incidentData.StatusUpdate(incident.Id, status);
            if (statusResponse?.Success != true)
            {
                ErrorToastNotification(statusResponse?.Message ?? "Unable to update your status.");
                return;
            }

            // The local row is updated first so the reload picks this incident as current. The
            // viewed incident is cleared through the field, which avoids a re-centre before the
            // reload.
            StoreCurrentIncident(incident.Id, status);
            _viewingIncident = null;
            await RefreshIncidentsAsync();
        }

        private async Task ExecuteLeaveIncidentCommand()
        {
            if (CurrentIncident == null)
            {
                return;
            }

            // An empty incident ID clears the user's current incident on the server.
            var response = await _incidentData.CurrentIncidentUpdate(string.Empty);
            if (response?.Success != true)
            {
                ErrorToastNotification(response?.Message ?? "Unable to leave the incident.");
                return;
            }

            // The status-clear result is not checked. The local row is cleared either way.
            await _incidentData.StatusUpdate(CurrentIncident.Id, null);
            StoreCurrentIncident(null, null);
            await RefreshIncidentsAsync();
        }

        /// <summary>
        /// Opens the device's map app at the incident, for directions.
        /// </summary>
        private async Task ExecuteOpenMapCommand(IncidentModel incident)
        {
            // Both a null incident and an incident without coordinates give the same message.
            var position = incident?.Position;
            if (position == null)
            {
                ErrorToastNotification("This incident has no location.");
                return;
            }

            // Invariant formatting always uses a '.' decimal point. The URI looks like
            // "geo:51.5,-0.12?q=51.5,-0.12(Main%20St)", with the name escaped.
            var coordinates = FormattableString.Invariant($"{position.Value.Latitude},{position.Value.Longitude}");
            await DeviceManager.OpenUriAsync(new Uri($"geo:{coordinates}?q={coordinates}({Uri.EscapeDataString(incident.Name ?? string.Empty)})"));
        }

        private void StoreCurrentIncident(string incidentId, string status)
        {
            // Without a settings row nothing is stored.
            var settings = _userData.GetUserSettingsFromSqlite();
            if (settings == null)
            {
                return;
            }

            // UpdateUserDataToSqlite takes a whole User, so name, call sign, task and timestamp
            // are copied from the row. A null or non-numeric incident ID stores null, and the
            // stored text task ID is parsed back to a number.
            _userData.UpdateUserDataToSqlite(new Core.Dto.User
            {
                IncidentId = int.TryParse(incidentId, out var id) ? id : (int?)null,
                Status = status,
                Name = settings.Name,
                CallSign = settings.CallSign,
                TaskId = int.TryParse(settings.TaskId, out var taskId) ? taskId : (int?)null,
                CoordinateTimestamp = settings.CoordinateTimestamp
            });
        }

        private void CenterOn(IncidentModel incident)
        {
            if (incident?.Position != null)
            {
                ViewingDistance = FocusDistance;
                ViewingPosition = incident.Position.Value;
            }
        }

        private void RefreshPins()
        {
            // Incident pins are rebuilt on every call, and only for incidents with a position.
            var pins = Incidents.Where(x => x.Position != null)
                                .Select(x => (Pin)new ExtendedPin
                                {
                                    Label = x.Name,
                                    Address = x.Location,
                                    Position = x.Position.Value,
                                    ObjectType = MapPinType.Incident.ToString()
                                })
                                .ToList();
            if (UserMarker.Pin != null)
            {
                // The user's pin follows the incident pins, and responder pins come last.
                pins.Add(UserMarker.Pin);
            }

            pins.AddRange(_responderMarkers.Select(x => (Pin)x.Pin));
            foreach (var pin in pins)
            {
                // Removing before adding keeps reused pins, such as the user's, from getting the
                // handler twice across refreshes.
                pin.MarkerClicked -= OnMarkerClicked;
                pin.MarkerClicked += OnMarkerClicked;
            }

            Pins.ReplaceRange(pins);
        }

        /// <summary>
        /// Raises every property derived from the two incidents. ViewingIncidentRow is constant and
        /// is not raised.
        /// </summary>
        private void RaiseIncidentPanelChanged()
        {
            RaisePropertyChanged(nameof(CurrentIncident));
            RaisePropertyChanged(nameof(ViewingIncident));
            RaisePropertyChanged(nameof(IsCurrentPanelHeaderVisible));
            RaisePropertyChanged(nameof(IsViewingPanelHeaderVisible));
            RaisePropertyChanged(nameof(IsNoIncidentVisible));
            RaisePropertyChanged(nameof(IsCurrentIncidentDetailsVisible));
            RaisePropertyChanged(nameof(IsIncidentFocused));
            RaisePropertyChanged(nameof(CurrentIncidentRow));
        }

        private async Task CheckLocationPermissionAsync()
        {
            var status = await PermissionsFactory().CheckStatusAsync<Permissions.LocationAlways>();
            // Only Denied sets the flag. Every other status counts as not denied.
            IsAlwaysPermissionDenied = status == PermissionStatus.Denied;
        }

        private void StartListening()
        {
            if (!_isListening)
            {
                _gpsListenerManager.OnReading += OnGpsReading;
                // A call-sign change from the popup updates the marker label without a reload.
                MessagingCenter.Subscribe<CallSignPopupPageModel, string>(this, CallSignPopupPageModel.CallSignChangedMessage, (sender, callSign) => UserMarker.UpdateCallSign(callSign));
                _isListening = true;
            }
        }

        /// <summary>
        /// Moves the user's marker; while tracking is on the position goes to the server too. A
        /// heartbeat follows each reading.
        /// </summary>
        private async Task OnGpsReading(IGpsReading reading)
        {
            // Readings are ignored until the user's marker has a pin, which needs the settings
            // row.
            if (reading?.Position == null || UserMarker.Pin == null)
            {
                return;
            }

            // The marker moves on every reading, even while tracking is off.
            UserMarker.UpdatePosition(new Position(reading.Position.Latitude, reading.Position.Longitude));

            if (IsLocationTrackingEnabled)
            {
                await _userData.SendUserLocation(reading.Position.Latitude, reading.Position.Longitude);
            }

            // The heartbeat is sent for every reading, whether tracking is on or off.
            await SendHeartbeatAsync();
        }
    }
}
