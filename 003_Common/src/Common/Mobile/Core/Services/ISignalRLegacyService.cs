/*
 * Disposable connection over the classic ASP.NET SignalR client: connection events, state, invoke,
 * typed or untyped subscriptions that return IDisposable, start and stop, and waits for connection
 * or disconnection.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;

namespace Common.Mobile.Core.Services
{
	public interface ISignalRLegacyService : IDisposable
	{
		event Action Reconnected;

		event Action ConnectionSlow;

		event Action Reconnecting;

		ConnectionState State { get; }

		Task InvokeAsync(string method, object dto);

		IDisposable Subscribe(string @event, Action handler);
		IDisposable Subscribe<T>(string @event, Action<T> handler);

		Task StartAsync();

		Task StopAsync();

		Task WaitForConnectionAsync();

		Task WaitForDisconnectionAsync();
	}
}
