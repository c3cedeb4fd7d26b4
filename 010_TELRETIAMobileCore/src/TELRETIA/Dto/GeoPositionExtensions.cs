/*
 * Computes great-circle distance between coordinates with the spherical law of cosines; the two
 * overloads wrap their inputs in a GeoPosition and call the core overload.
 */
using Plugin.Geolocator.Abstractions;
using System;

namespace TELRETIA.Dto
{
    public static class GeoPositionExtensions
    {
        public static Double DistanceTo(this GeoPosition geoPosition, Double lat, Double lon, char unit = 'm')
        {
            var position = new GeoPosition { Latitude = lat, Longitude = lon };

            return geoPosition.DistanceTo(position, unit);
        }

        public static Double DistanceTo(this GeoPosition geoPosition, Position position, char unit = 'm')
        {
            return geoPosition.DistanceTo(new GeoPosition { Latitude = position.Latitude, Longitude = position.Longitude }, unit);
        }

        public static Double DistanceTo(this GeoPosition geoPosition, GeoPosition position, char unit = 'm')
        {
            Double radlat1 = Math.PI * geoPosition.Latitude / 180;
            Double radlat2 = Math.PI * position.Latitude / 180;

            Double theta = geoPosition.Longitude - position.Longitude;
            Double radtheta = Math.PI * theta / 180;

            // This gives the cosine of the central angle between the points; identical points give
            // 1, so the distance is 0.
            Double dist = Math.Sin(radlat1) * Math.Sin(radlat2) + Math.Cos(radlat1) * Math.Cos(radlat2) * Math.Cos(radtheta);

            // Rounding can push the cosine slightly past ±1, where Acos returns NaN, so it is
            // clamped first.
            dist = Math.Acos(Math.Max(-1, Math.Min(1, dist)));

            dist = dist * 180 / Math.PI;
            // Angle in degrees times 60 gives nautical miles, and times 1.1515 gives statute
            // miles; one degree apart gives 69.09 miles, 111.19 km or 111190 m.
            dist = dist * 60 * 1.1515;

            switch (unit)
            {
                case 'K': return (dist * 1.609344);
                case 'N': return (dist * 0.8684);
                case 'M': return (dist);
                case 'm': return (dist * 1.609344) * 1000;
                // An unknown unit character falls back to statute miles, the same as 'M'.
                default: return (dist);
            }
        }
    }
}
