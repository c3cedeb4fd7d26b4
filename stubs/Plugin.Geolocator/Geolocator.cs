// Stand-in for the Plugin.Geolocator package, which is not served: only the abstractions that 003's
// LocationManager and 010 call, written from those calls.
using System;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    /// <summary>
    /// This stub defines only Fitness, unlike the library's ActivityType, which also names other
    /// kinds of activity, such as automotive navigation.
    /// </summary>
    public enum ActivityType
    {
        Fitness
    }

    public class Position
    {
        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
        public double AltitudeAccuracy { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }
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
