/*
 * Pairs a DataType string with a Data string, keyed by pk_Data and scoped by GroupId.
 */
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
    public class Datum : IServiceDto
    {
        [PrimaryKey]
        public int pk_Data { get; set; }
        public string DataType { get; set; }
        public string Data { get; set; }

        public int? GroupId { get; set; }
    }
}
