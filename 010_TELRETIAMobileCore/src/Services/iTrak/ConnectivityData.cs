/*
 * Keeps a SignalR hub connection through which the server is told whether this device is in
 * offline mode, identified by device id, push registration token and user name. Initialize
 * subscribes to offline-mode, authentication and logout events and sends an initial "offline off"
 * update in the background. Those events then start or stop the connection and resend the flag.
 * The hub connection is built lazily on first use through a replaceable static factory, and every
 * start or stop attempt past its fast path takes one shared semaphore. Dispose unhooks the
 * handlers and disposes the connection only if it was ever created.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using iTrak.Mobile.DTO;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public class ConnectivityData : IConnectivityData, IDisposable
    {
        private const string ConnectivityHubUrl = "/hubs/connectivity";

        /// <summary>
        /// Allows one StartAsync or StopAsync body at a time; the state checks before it are
        /// unlocked fast paths that are repeated once the semaphore is held.
        /// </summary>
        private readonly SemaphoreSlim _signalRConnectionLocker = new SemaphoreSlim(1, 1);
        private readonly object _initializationLocker = new object();
        private readonly IDataClient _dataClient;
        private readonly IOfflineManager _offlineManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IUserData _userData;
        private readonly Lazy<ISignalRService> _signalRService;
        private bool _initialized;
        private bool _disposedValue;

        /// <summary>
        /// Static, so replacing it affects every instance whose lazy connection has not been built
        /// yet. The token is the last space-separated part of the authorization header, e.g.
        /// "Bearer abc" gives "abc", and it is read each time the provider is called rather than
        /// when the connection is built.
        /// </summary>
        public static Func<IDataClient, string, ISignalRService> HubConnectionFactory { get; set; } = (dataClient, hubUrl) => new SignalRService(new HubConnectionBuilder()
            .WithAutomaticReconnect()
            .WithUrl($"{dataClient.BaseUri}{hubUrl}", httpOptions =>
            {
                httpOptions.AccessTokenProvider = () => Task.FromResult(dataClient.AuthorizationHeader.Split(' ').Last());
            }).Build());

        public ConnectivityData(IDataClient dataClient,
                                IOfflineManager offlineManager,
                                IAuthenticationManager authenticationManager,
                                IApplicationSettings applicationSettings,
                                IUserData userData)
        {
            this._dataClient = dataClient ?? throw new ArgumentNullException(nameof(dataClient));
            this._offlineManager = offlineManager ?? throw new ArgumentNullException(nameof(offlineManager));
            this._authenticationManager = authenticationManager ?? throw new ArgumentNullException(nameof(authenticationManager));
            this._applicationSettings = applicationSettings ?? throw new ArgumentNullException(nameof(applicationSettings));
            this._userData = userData ?? throw new ArgumentNullException(nameof(userData));

            // Defers building the connection until Value is first read; the default Lazy mode is
            // thread-safe, so SetupConnection runs once per instance.
            this._signalRService = new Lazy<ISignalRService>(SetupConnection);
        }

        /// <summary>
        /// Reading Value here builds the connection if it does not exist yet.
        /// </summary>
        public bool IsConnected => _signalRService.Value != null && _signalRService.Value.State == HubConnectionState.Connected;

        public bool IsInitialized => _initialized;

        public void Initialize()
        {
            // Double-checked locking: this unlocked check skips the lock once initialized, and the
            // check inside the lock stops two racing callers from subscribing twice.
            if (_initialized) return;

            lock (_initializationLocker)
            {
                if (_initialized) return;

                _initialized = true;

                _offlineManager.OfflineModeChanged += OfflineModeChanged;
                _authenticationManager.AuthenticationChanged += AuthenticationChanged;
                _userData.LoggedOut += LoggedOut;

                // Fire-and-forget, so Initialize returns before the connection is started or the
                // update is sent.
                Task.Run(ExitOfflineModeAsync);
            }
        }

        public async Task EnterOfflineModeAsync()
        {
            // If the hub cannot be connected, the update is dropped without any error.
            if (!IsConnected && !(await StartAsync())) return;

            // Reloads settings so the current device id and token are sent.
            _applicationSettings.Load();

            await _signalRService.Value.InvokeAsync("UpdateOfflineMode", new MobileDeviceInfoRequest
            {
                DeviceId = _applicationSettings.DeviceId,
                FirebaseToken = _applicationSettings.FirebaseRegistrationToken,
                UserId = _userData.GetUserName(),
                OfflineModeEnabled = true
            });
        }

        public async Task ExitOfflineModeAsync()
        {
            if (!IsConnected && !(await StartAsync())) return;

            _applicationSettings.Load();

            await _signalRService.Value.InvokeAsync("UpdateOfflineMode", new MobileDeviceInfoRequest
            {
                DeviceId = _applicationSettings.DeviceId,
                FirebaseToken = _applicationSettings.FirebaseRegistrationToken,
                UserId = _userData.GetUserName(),
                OfflineModeEnabled = false
            });
        }

        /// <summary>
        /// Returns whether the hub ends up Connected. A Connecting state is waited out rather than
        /// started again, and any exception from starting is logged and reported as false.
        /// </summary>
        private async Task<bool> StartAsync()
        {
            if (_signalRService.Value.State == HubConnectionState.Connected)
            {
                return true;
            }

            if (_signalRService.Value.State == HubConnectionState.Connecting)
            {
                await WaitForConnectionAsync();

                return _signalRService.Value.State == HubConnectionState.Connected;
            }

            // Another caller may have connected while this one waited, so the state is checked
            // again below.
            await _signalRConnectionLocker.WaitAsync();

            try
            {
                if (_signalRService.Value?.State == HubConnectionState.Connected)
                {
                    return true;
                }

                if (_signalRService.Value.State == HubConnectionState.Connecting)
                {
                    await WaitForConnectionAsync();
                    return _signalRService.Value.State == HubConnectionState.Connected;
                }

                await _signalRService.Value.StartAsync();
                // Waits until the state leaves Connecting, then the final state decides the
                // result.
                await WaitForConnectionAsync();

                return _signalRService.Value.State == HubConnectionState.Connected;
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return false;
            }
            finally
            {
                _signalRConnectionLocker.Release();
            }
        }

        private async Task StopAsync()
        {
            // IsValueCreated is checked first so that stopping never builds a connection just to
            // close it.
            if (!_signalRService.IsValueCreated || _signalRService.Value.State == HubConnectionState.Disconnected)
            {
                return;
            }

            await _signalRConnectionLocker.WaitAsync();

            try
            {
                if (!_signalRService.IsValueCreated || _signalRService.Value.State == HubConnectionState.Disconnected)
                {
                    return;
                }

                await _signalRService.Value.StopAsync();
                // Returns only once the state reads Disconnected, so callers see a fully stopped
                // connection.
                await WaitForDisconnectionAsync();
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
            finally
            {
                _signalRConnectionLocker.Release();
            }
        }

        /// <summary>
        /// Polls every 10 ms and keeps waiting while the state is Connecting.
        /// </summary>
        private async Task WaitForConnectionAsync()
        {
            await Task.Delay(10);

            while (_signalRService.Value.State == HubConnectionState.Connecting)
                await Task.Delay(10);
        }

        private async Task WaitForDisconnectionAsync()
        {
            await Task.Delay(10);

            // Unlike the connection wait, this keeps polling through any state other than
            // Disconnected, including Reconnecting.
            while (_signalRService.Value.State != HubConnectionState.Disconnected)
                await Task.Delay(10);
        }

        private ISignalRService SetupConnection()
        {
            var connection = HubConnectionFactory(_dataClient, ConnectivityHubUrl);

            // Subscribed only here, and Lazy runs this once, so the handler is attached once per
            // connection.
            connection.Reconnected += HubConnectionReconnected;

            return connection;
        }

        /// <summary>
        /// After an automatic reconnect, resends the current offline flag over the restored
        /// connection, or stops the connection if the user is no longer authenticated.
        /// </summary>
        private async Task HubConnectionReconnected(string arg)
        {
            if (!_authenticationManager.IsAuthenticated)
            {
                await StopAsync();
                return;
            }

            if (_offlineManager.IsOfflineMode)
            {
                await EnterOfflineModeAsync();
            }
            else
            {
                await ExitOfflineModeAsync();
            }
        }

        /// <summary>
        /// Event handlers are async void; StopAsync logs its own failures, so none escape here.
        /// </summary>
        private async void LoggedOut(object sender, EventArgs e)
        {
            await StopAsync();
        }

        private async void AuthenticationChanged(object sender, EventArgs e)
        {
            // Only a loss of authentication acts here; becoming authenticated does not start the
            // connection.
            if (!_authenticationManager.IsAuthenticated)
            {
                await StopAsync();
            }
        }

        private async void OfflineModeChanged(object sender, EventArgs e)
        {
            try
            {
                // Entering offline mode with the network still available tells the server; without
                // it, the connection is simply stopped.
                if (_offlineManager.IsOfflineMode)
                {
                    if (_offlineManager.IsConnected)
                    {
                        await EnterOfflineModeAsync();
                    }
                    else
                    {
                        await StopAsync();
                    }
                }
                else
                {
                    // Leaving offline mode returns quietly if the hub cannot be connected.
                    if (!IsConnected && !(await StartAsync())) return;

                    await ExitOfflineModeAsync();
                }
            }
            catch (Exception ex)
            {
                // A failed hub call, e.g. on a connection that dropped after the connected check,
                // is logged rather than escaping this event handler.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Standard dispose pattern: with disposing false, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _authenticationManager.AuthenticationChanged -= AuthenticationChanged;
                    _offlineManager.OfflineModeChanged -= OfflineModeChanged;
                    _userData.LoggedOut -= LoggedOut;

                    if (_signalRService.IsValueCreated)
                    {
                        _signalRService.Value.Reconnected -= HubConnectionReconnected;

                        // Blocks the calling thread until the async disposal finishes;
                        // ConfigureAwait(false) keeps the continuation off the captured context.
                        _signalRService.Value.DisposeAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                    }
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
