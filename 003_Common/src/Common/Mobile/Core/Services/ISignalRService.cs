/*
 * ASP.NET Core SignalR counterpart: an async Reconnected event with a string argument, hub state,
 * cancellable invoke, start, stop and async dispose.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.SignalR.Client;

namespace Common.Mobile.Core.Services
{
	public interface ISignalRService
	{
		event Func<string, Task> Reconnected;

		HubConnectionState State { get; }

		Task InvokeAsync(string method, object dto, CancellationToken cancellationToken = default(CancellationToken));

		Task StartAsync();

		Task StopAsync();

		Task DisposeAsync();
	}
}
