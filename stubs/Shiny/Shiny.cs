// Stand-in for the Shiny packages, which are not served: only the GPS manager, request, reading and
// delegate types, their registration and the position distance that 003, 008, 014 and 015 call,
// written from those calls. The GPS manager reads the device's location (Plugin.Geolocator's stand-in,
// whose positions come from a test's or a driver's own call): while listening, each position goes to
// the registered GPS delegate as a reading.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    public class Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        /// <summary>
        /// The great-circle distance (haversine) on a sphere of the Earth's mean radius.
        /// </summary>
        public Distance GetDistanceTo(Position other)
        {
            const double earthRadiusMeters = 6371008.8;
            double ToRadians(double degrees) => degrees * Math.PI / 180;

            var dLat = ToRadians(other.Latitude - Latitude);
            var dLon = ToRadians(other.Longitude - Longitude);
            var a = Math.Pow(Math.Sin(dLat / 2), 2)
                    + Math.Cos(ToRadians(Latitude)) * Math.Cos(ToRadians(other.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);

            return new Distance(2 * earthRadiusMeters * Math.Asin(Math.Min(1, Math.Sqrt(a))));
        }
    }

    public class Distance
    {
        public Distance(double meters)
        {
            TotalMeters = meters;
        }

        public double TotalMeters { get; }
    }
}

namespace Shiny.Infrastructure
{
    /// <summary>
    /// Marks a class that the host creates and calls back.
    /// </summary>
    public interface IShinyDelegate
    {
    }
}

namespace Shiny.Locations
{
    public enum GpsPriority
    {
        Normal
    }

    public class GpsRequest
    {
        public bool UseBackground { get; set; }
        public GpsPriority Priority { get; set; }
        public TimeSpan Interval { get; set; }
        public TimeSpan ThrottledInterval { get; set; }
    }

    public interface IGpsReading
    {
        Position Position { get; }
        double PositionAccuracy { get; }
    }

    public interface IGpsDelegate
    {
        Task OnReading(IGpsReading reading);
    }

    public interface IGpsManager
    {
        bool IsListening { get; }

        Task StartListener(GpsRequest request);

        Task StopListener();
    }

    /// <summary>
    /// While listening, each position of the device's location is handed to the GPS delegate.
    /// </summary>
    public class GpsManager : IGpsManager
    {
        private readonly IGpsDelegate _gpsDelegate;

        public GpsManager(IGpsDelegate gpsDelegate)
        {
            _gpsDelegate = gpsDelegate;
        }

        public bool IsListening { get; private set; }

        public GpsRequest CurrentRequest { get; private set; }

        public Task StartListener(GpsRequest request)
        {
            CurrentRequest = request;
            if (!IsListening)
                Plugin.Geolocator.GeolocatorImplementation.DevicePositionChanged += OnDevicePositionChanged;
            IsListening = true;
            return Task.CompletedTask;
        }

        public Task StopListener()
        {
            Plugin.Geolocator.GeolocatorImplementation.DevicePositionChanged -= OnDevicePositionChanged;
            IsListening = false;
            return Task.CompletedTask;
        }

        private void OnDevicePositionChanged(object sender, Plugin.Geolocator.Abstractions.PositionEventArgs e)
        {
            _gpsDelegate.OnReading(new GpsReading(new Position(e.Position.Latitude, e.Position.Longitude), e.Position.Accuracy));
        }

        private class GpsReading : IGpsReading
        {
            public GpsReading(Position position, double positionAccuracy)
            {
                Position = position;
                PositionAccuracy = positionAccuracy;
            }

            public Position Position { get; }
            public double PositionAccuracy { get; }
        }
    }
}

namespace Shiny
{
    public static class GpsServiceCollectionExtensions
    {
        /// <summary>
        /// The GPS manager, and the delegate its readings go to.
        /// </summary>
        public static void UseGps<TDelegate>(this IServiceCollection services)
            where TDelegate : class, Locations.IGpsDelegate
        {
            services.AddSingleton<Locations.IGpsDelegate, TDelegate>();
            services.AddSingleton<Locations.IGpsManager, Locations.GpsManager>();
        }
    }
}
