/*
 * Service DTO carrying a GroupId and its payload as a single dataXML string.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class ODBCData : IServiceDto
    {
        
        public int? GroupId { get; set; }
        public string dataXML { get; set; }
    }
}
