// Stand-in for the Plugin.Geolocator package, which is not served: only the abstractions that 003's
// LocationManager calls, written from those calls.
using System;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    public enum ActivityType
    {
        Fitness
    }

    public class Position
    {
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public class ListenerSettings
    {
        public bool AllowBackgroundUpdates { get; set; }
        public ActivityType ActivityType { get; set; }
        public double? DeferralDistanceMeters { get; set; }
        public TimeSpan? DeferralTime { get; set; }
        public bool PauseLocationUpdatesAutomatically { get; set; }
    }

    public interface IGeolocator
    {
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        bool IsListening { get; }

        /// <summary>
        /// In meters.
        /// </summary>
        double DesiredAccuracy { get; set; }

        event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// Resolves true once listening started.
        /// </summary>
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading, ListenerSettings listenerSettings);

        Task<bool> StopListeningAsync();
    }
}
