/*
 * Asks for status by item name and group; LastChanged is non-nullable and is DateTime.MinValue
 * when unset.
 */
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Dto
{
    public class DBStatusRequest : IServiceDto
    {
        public DateTime LastChanged { get; set; }
        public string ItemName { get; set; }

        public int? GroupId { get; set; }
    }
}
