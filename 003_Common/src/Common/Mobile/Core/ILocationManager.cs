using System;
using System.Threading.Tasks;

using Plugin.Geolocator.Abstractions;

namespace Common.Mobile.Core
{
	/// <summary>
	/// Shares one GPS feed among several callers, each identified by a listener key.
	/// </summary>
	public interface ILocationManager
	{
		Position LastKnownPosition { get; }

		bool GpsEnabled { get; }

		/// <summary>
		/// In some cases, we want to stop updating location as a power-saving measure.
		/// If something like Global Dispatch is using the Gps with the ping and then
		/// TalroNor is initiated, we will pause, update, and resume Global Dispatch.
		/// Essentially, only one place should be using the gps at a time.
		/// </summary>
		Task PauseListening();

		/// <summary>
		/// In some cases, we want to stop updating location as a power-saving measure.
		/// If something like Global Dispatch is using the Gps with the ping and then
		/// TalroNor is initiated, we will pause, update, and resume Global Dispatch.
		/// Essentially, only one place should be using the gps at a time.
		/// </summary>
		Task ResumeListening();

		/// <summary>
		/// Each key registers its own listener; stop with the same key that was used to start.
		/// </summary>
		Task<bool> StartListening(string listenerKey);

		/// <summary>
		/// The handler receives position changes for this key only.
		/// </summary>
		Task<bool> StartListening(string listenerKey, EventHandler<PositionEventArgs> positionChangedHandler);

		/// <summary>
		/// Resolves true or false to report the result of the stop.
		/// </summary>
		Task<bool> StopListening(string listenerKey);
	}
}
