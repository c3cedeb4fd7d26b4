/*
 * Person service request carrying a Person, a GroupId and an Id.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class PersonRequest : IServiceDto
    {
        public Person Person { get; set; }
        public int? GroupId { get; set; }
        public int? Id { get; set; }
    }
}
