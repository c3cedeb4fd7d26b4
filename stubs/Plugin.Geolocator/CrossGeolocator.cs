// Stand-in for Plugin.Geolocator's CrossGeolocator and the device's location it reads: location is
// available and on. Headless the device gets no fix of its own, so its positions come only from a
// test's or a driver's own call (GeolocatorImplementation.ReportPosition); a listening geolocator
// passes each on, and Shiny's GPS manager stand-in reads the same positions.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        static readonly Lazy<IGeolocator> Implementation = new Lazy<IGeolocator>(() => new GeolocatorImplementation());

        public static IGeolocator Current => Implementation.Value;
    }

    public sealed class GeolocatorImplementation : IGeolocator
    {
        /// <summary>
        /// Each position the device's location reports, to every reader of it.
        /// </summary>
        public static event EventHandler<PositionEventArgs> DevicePositionChanged;

        /// <summary>
        /// The device's location reports <paramref name="position"/> (where the device now is).
        /// </summary>
        public static void ReportPosition(Position position) => DevicePositionChanged?.Invoke(null, new PositionEventArgs(position));

        public bool IsGeolocationAvailable => true;

        public bool IsGeolocationEnabled => true;

        public bool IsListening { get; private set; }

        public double DesiredAccuracy { get; set; } = 100;

        public event EventHandler<PositionEventArgs> PositionChanged;

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading, ListenerSettings listenerSettings)
        {
            if (IsListening)
                throw new InvalidOperationException("This Geolocator is already listening");

            IsListening = true;
            DevicePositionChanged += OnDevicePositionChanged;
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            DevicePositionChanged -= OnDevicePositionChanged;
            IsListening = false;
            return Task.FromResult(true);
        }

        void OnDevicePositionChanged(object sender, PositionEventArgs e) => PositionChanged?.Invoke(this, e);
    }
}
