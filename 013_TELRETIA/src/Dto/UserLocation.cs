/*
 * One location reading for a user and device. Latitude, longitude and course are strings, altitude
 * and accuracies are ints, and speed is a double.
 */
namespace TELRETIA.Dto
{
	public class UserLocation
	{
		public int? Id { get; set; }
		public int? UserId { get; set; }
		public string DeviceId { get; set; }
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		public int? Altitude { get; set; }
		public string Course { get; set; }
		public int? HorizontalAccuracy { get; set; }
		public int? VerticalAccuracy { get; set; }
		public double? Speed { get; set; }
	}
}
