/*
 * GeoLocationRequest carries a GeoLocation plus optional group, id, record limit and two mapping
 * flags.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class GeoLocationRequest : IServiceDto
    {
        public GeoLocation GeoLocation { get; set; }

        public int? GroupId { get; set; }

        public int? Id { get; set; }

        public int? RecordMax { get; set; }

        /// <summary>
        /// This flag defaults to true, while the flag below defaults to false.
        /// </summary>
        public bool HasGeoMapping { get; set; } = true;

        public bool HasPrirotixGeoMapping { get; set; }
    }
}
