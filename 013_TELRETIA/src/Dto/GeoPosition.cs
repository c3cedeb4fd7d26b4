/*
 * GeoPosition holds one position reading with a timestamp string and double coordinates, accuracy
 * and motion values. Each value reads 0 until set.
 */
namespace TELRETIA.Dto
{
    public class GeoPosition
    {
        public string Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
        public double AltitudeAccuracy { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }
        public double Promixity { get; set; }
    }
}
