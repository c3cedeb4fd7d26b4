using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Utilities;
using Microsoft.AspNet.SignalR.Client;

namespace Common.Mobile.Core.Services
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Reviewed. Suppression is OK here.")]
    [ExcludeFromCodeCoverage]
    public class SignalRLegacyService : ISignalRLegacyService, IDisposable
    {
        readonly bool _retryConnection;
        readonly SemaphoreSlim _signalRConnectionLocker = new SemaphoreSlim(1, 1);
        readonly string _hubName;
        readonly HubConnection _hubConnection;
        IHubProxy _hubProxy;
        bool _disposedValue;
        bool _disconnectedManually;

        IOfflineManager _offlineManager;

        /// <summary>
        ///     Occurs when the <see cref="T:Microsoft.AspNet.SignalR.Client.Connection" /> has reconnected after the underlying transport experienced a timeout.
        /// </summary>
        public event Action Reconnected
        {
            add => _hubConnection.Reconnected += value;
            remove => _hubConnection.Reconnected -= value;
        }

        /// <summary>
        ///     Occurs when the connection is detected as slow.
        /// </summary>
        public event Action ConnectionSlow
        {
            add => _hubConnection.ConnectionSlow += value;
            remove => _hubConnection.ConnectionSlow -= value;
        }

        /// <summary>
        ///     Occurs when the underlying transport of the <see cref="T:Microsoft.AspNet.SignalR.Client.Connection" /> begins reconnecting.
        /// </summary>
        public event Action Reconnecting
        {
            add => _hubConnection.Reconnecting += value;
            remove => _hubConnection.Reconnecting -= value;
        }

        /// <summary>
        ///     Gets the current state of the connection.
        /// </summary>
        public ConnectionState State => _hubConnection.State;

        public SignalRLegacyService(HubConnection hubConnection, string hubName, bool retryConnection = true)
        {
            _retryConnection = retryConnection;

            _offlineManager = DI.Get<IOfflineManager>();
            _offlineManager.OfflineModeChanged += HandleOfflineModeChanged;

            _hubName = hubName;
            _hubConnection = hubConnection;
            _hubConnection.StateChanged += HandleStateChanged;
            _hubConnection.ConnectionSlow += _hubConnection_ConnectionSlow;
            _hubConnection.Reconnected += _hubConnection_ConnectionSlow;
        }

        void HandleOfflineModeChanged(object sender, EventArgs e)
        {
            if (_offlineManager.IsOfflineMode)
            {
                // The event handler is synchronous, so stop and start run in the background. Their
                // own catch blocks log any failure.
                Task.Run(async () => { await StopAsync(); });
            }
            else
            {
                Task.Run(async () => { await StartAsync(); });
            }
        }

        void _hubConnection_ConnectionSlow() => DI.Get<IToastService>().SendToast(ToastNotificationType.Info, "Slow Connection Detected", "Data transfer may take" + System.Environment.NewLine + "more time to complete.", 3);

        /// <summary>
        ///     Uses the <see cref="M:Microsoft.AspNet.SignalR.Client.IHubProxy.Invoke(System.String,System.Object[])" /> method from the <see cref="P:Microsoft.AspNet.SignalR.Client.ISignalRService._hubProxy" /> class and returns the result asynchronously.
        /// </summary>
        /// <param name="method"></param>
        /// <param name="dto"></param>
        /// <returns>A <see cref="T:System.Threading.Tasks.Task" /> representing the asynchronous operation (Unwrapped from the <see cref="T:Microsoft.AspNet.SignalR.Client.ISignalRService._hubProxy" />).</returns>
        public Task InvokeAsync(string method, object dto)
        {
            // Requires a prior StartAsync. The proxy is null before the first start and after
            // StopAsync.
            return _hubProxy.Invoke(method, dto);
        }

        /// <summary>
        ///     Subscribes to the specified event
        /// </summary>
        /// <param name="event">Name of the event you're subscribing to</param>
        /// <param name="handler">Delegate to be executed when the event occurs</param>
        /// <returns></returns>
        public IDisposable Subscribe(string @event, Action handler)
        {
            return _hubProxy.On(@event, handler);
        }

        /// <summary>
        ///     Subscribes to the specified event
        /// </summary>
        /// <param name="event">Name of the event you're subscribing to</param>
        /// <param name="handler">Delegate to be executed when the event occurs</param>
        /// <typeparam name="T">Event object type</typeparam>
        /// <returns></returns>
        public IDisposable Subscribe<T>(string @event, Action<T> handler)
        {
            return _hubProxy.On(@event, handler);
        }

        /// <summary>
        ///     Calls the Start method of the <see cref="P:Microsoft.AspNet.SignalR.Client.ISignalRService._hubConnection" /> within a readlock then waits for that to finish.
        ///     Note: Start will only work if the Connection's state is Disconnect
        /// </summary>
        /// <returns></returns>
        public async Task StartAsync()
        {
            // Waits for a connect already in progress instead of starting a second one. The wait
            // has no timeout and returns once the state is no longer Connecting or Reconnecting.
            while (State == ConnectionState.Connecting || State == ConnectionState.Reconnecting) await Task.Delay(10);
            if (State == ConnectionState.Connected) return;

            try
            {
                await _signalRConnectionLocker.WaitAsync();
                // Cleared once the lock is held, even before an early return or a failed start, so
                // unplanned drops after any start attempt trigger retries again. A stop requested
                // while this start runs keeps its flag.
                _disconnectedManually = false;
                // Checked again under the lock because another caller may have finished connecting
                // while this one waited.
                if (State == ConnectionState.Connected) return;

                // The proxy is created before Start because the SignalR client does not allow
                // creating hub proxies once the connection has started.
                _hubProxy = _hubConnection.CreateHubProxy(_hubName);

                await _hubConnection.Start();

                await WaitForConnectionAsync();
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so a completed StartAsync does not mean the
                // link is up. Callers should check State.
                Logger.Log(e);
            }
            finally
            {
                _signalRConnectionLocker.Release();
            }
        }

        /// <summary>
        ///     Calls the Stop method of the <see cref="P:Microsoft.AspNet.SignalR.Client.ISignalRService._hubConnection" /> within a readlock then waits for that to finish.
        ///     Note: Stop will only work if the Connection's state is Connected, Connecting or Reconnecting
        /// </summary>
        /// <returns></returns>
        public async Task StopAsync()
        {
            // Fast exit without taking the lock. The check is repeated under the lock below.
            if (State == ConnectionState.Disconnected) return;

            try
            {
                // Set before waiting on the lock, so a Disconnected state change raised while this
                // stop runs does not schedule an automatic restart.
                _disconnectedManually = true;
                await _signalRConnectionLocker.WaitAsync();
                if (State == ConnectionState.Disconnected) return;

                _hubConnection.Stop();
                // After this, InvokeAsync and Subscribe have no proxy until StartAsync runs again.
                _hubProxy = null;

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
        ///     Tasks a while waiting for the Connection to reach the Connected state
        /// </summary>
        /// <returns></returns>
        public async Task WaitForConnectionAsync()
        {
            // The first delay gives a just-started transition time to leave its old state. After
            // that, State is polled every 10 ms.
            await Task.Delay(10);
            
            while (State != ConnectionState.Connected) await Task.Delay(10);
        }

        /// <summary>
        ///     Taks a while waiting for the Connection to reach the Disconnected state
        /// </summary>
        /// <returns></returns>
        public async Task WaitForDisconnectionAsync()
        {
            await Task.Delay(10);

            while (State != ConnectionState.Disconnected) await Task.Delay(10);
        }

        /// <inheritdoc />
        /// <summary>
        ///     Disposes the connection and sets it's status to Disconnected
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Retries five seconds after a drop, but only when retrying is enabled and the drop did
        /// not come from StopAsync. StartAsync itself skips the work if the link is already up.
        /// </summary>
        void HandleStateChanged(StateChange obj)
        {
            // If state has changed to disconnected, and retry connection is true, and if the disconnection was not intentional, try to reconnect
            if (_retryConnection && obj.NewState == ConnectionState.Disconnected && !_disconnectedManually)
                Task.Delay(TimeSpan.FromSeconds(5)).ContinueWith(async t => { await StartAsync(); }).Unwrap();
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    //Bad naming, Connection is superclass of HubConnection
                    _hubConnection?.Dispose();
                }

                _disposedValue = true;
            }
        }
    }
}
