/*
 * Thin wrapper that forwards every call and the Reconnected event to an injected SignalR
 * HubConnection, so callers can work through ISignalRService.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;

namespace Common.Mobile.Core.Services
{
    [ExcludeFromCodeCoverage]
    public class SignalRService : ISignalRService
    {
        private readonly HubConnection _hubConnection;

        public event Func<string, Task> Reconnected
        {
            // Handlers are attached directly to the hub's own event, so they receive the new
            // connection id and stay subscribed until they are removed here.
            add => _hubConnection.Reconnected += value;
            remove => _hubConnection.Reconnected -= value;
        }

        public HubConnectionState State => _hubConnection.State;

        public SignalRService(HubConnection hubConnection)
        {
            _hubConnection = hubConnection;
        }

        public Task InvokeAsync(string method, object dto, CancellationToken cancellationToken = default)
        {
            return _hubConnection.InvokeAsync(method, dto, cancellationToken);
        }

        public Task StartAsync()
        {
            return _hubConnection.StartAsync();
        }

        public Task StopAsync()
        {
            return _hubConnection.StopAsync();
        }

        public Task DisposeAsync()
        {
            // HubConnection returns a ValueTask; AsTask converts it for callers that expect a
            // Task.
            return _hubConnection.DisposeAsync().AsTask();
        }
    }
}
