using System.Collections.Generic;
using TELRETIA.Portable.Blert.DTO;

namespace TELRETIA.Portable.DTO.Geofences
{
    /// <summary>
    /// Lighter DTO for Geofence comparison on the front end.
    /// </summary>
    public class GeofenceFit
    {
        /// <summary>
        /// Only the fields needed to test whether a point lies inside a circular fence.
        /// </summary>
        public int ID { get; set; }
        public string Name { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        /// <summary>
        /// Null radius means the fence cannot be tested as a circle.
        /// </summary>
        public double? Radius { get; set; }
        public int? GroupId { get; set; }
        public List<CommunityModeModel> CommunityModeModels { get; set; }
    }
}
