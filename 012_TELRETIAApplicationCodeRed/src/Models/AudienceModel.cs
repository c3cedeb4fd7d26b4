/*
 * Holds one audience as an id and a name, together with a Url string.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class AudienceModel : IAudienceModel
    {
        public int AudienceID { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
