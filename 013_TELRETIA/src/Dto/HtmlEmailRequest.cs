/*
 * Service request that pairs a GroupId with the HtmlEmail it carries.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class HtmlEmailRequest : IServiceDto
    {
        public int? GroupId { get; set; }
        public HtmlEmail htmlEmail { get; set; }
    }
}
