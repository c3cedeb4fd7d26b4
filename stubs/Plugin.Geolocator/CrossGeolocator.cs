// Stand-in for Plugin.Geolocator's CrossGeolocator: this machine has no location device, so the
// geolocator is unavailable and listening never starts.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        static readonly Lazy<IGeolocator> Implementation = new Lazy<IGeolocator>(() => new GeolocatorImplementation());

        public static IGeolocator Current => Implementation.Value;

        sealed class GeolocatorImplementation : IGeolocator
        {
            public bool IsGeolocationAvailable => false;

            public bool IsGeolocationEnabled => false;

            public bool IsListening => false;

            public double DesiredAccuracy { get; set; } = 100;

            public event EventHandler<PositionEventArgs> PositionChanged
            {
                add { }
                remove { }
            }

            public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading, ListenerSettings listenerSettings)
                => Task.FromResult(false);

            public Task<bool> StopListeningAsync() => Task.FromResult(true);
        }
    }
}
