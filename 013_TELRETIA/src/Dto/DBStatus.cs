/*
 * Pairs a data item name with its change date, held as a string, for a group.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class DBStatus : IServiceDto
    {
        public string ItemName { get; set; }
        public string DateChanged { get; set; }

        public int? Id { get; set; }
        public int? GroupId { get; set; }
    }
}
