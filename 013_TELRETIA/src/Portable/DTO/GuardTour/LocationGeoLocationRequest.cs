/*
 * Request wrapper that pairs a LocationGeoLocation with an optional group id and id.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class LocationGeoLocationRequest : IServiceDto
    {
        public LocationGeoLocation LocationGeoLocation { get; set; }
        public int? GroupId { get; set; }
        public int? Id { get; set; }
    }
}
