/*
 * List response for locations; its list holds HLocation objects, not Location, beside the
 * ResponseStatus.
 */
namespace TELRETIA.Dto
{
    using System.Collections.Generic;

    using TELRETIA.Dto.Interface;

    public class LocationListResponse : IHasResponseStatus
    {
        public List<HLocation> locationResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
