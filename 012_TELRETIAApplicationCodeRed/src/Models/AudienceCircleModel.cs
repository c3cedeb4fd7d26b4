/*
 * Describes a circular audience area by a center point (Latitude, Longitude) and a Radius, all
 * stored as whole numbers, together with an id and Url.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class AudienceCircleModel : IAudienceCircleModel
    {
        public int AudienceID { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int Radius { get; set; }
        public string Url { get; set; }
    }
}
