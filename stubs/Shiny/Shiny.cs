// Stand-in for the Shiny packages, which are not served: only the GPS manager, request, reading and
// delegate types and the position distance that 003, 014 and 015 call, written from those calls.
using System;
using System.Threading.Tasks;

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
}
