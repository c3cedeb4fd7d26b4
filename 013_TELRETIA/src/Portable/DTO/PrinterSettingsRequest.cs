/*
 * Service request that wraps a PrinterSettings object, with text start and end values, an optional
 * numeric start and end range, and optional group and record ids.
 */
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Portable.DTO
{
    public class PrinterSettingsRequest : IServiceDto
    {
        public string Start { get; set; }
        public string End { get; set; }
        public int? StartRange { get; set; }
        public int? EndRange { get; set; }

        public PrinterSettings PrinterSetting { get; set; }
        public int? GroupId { get; set; }
        public int? Id { get; set; }
    }
}
