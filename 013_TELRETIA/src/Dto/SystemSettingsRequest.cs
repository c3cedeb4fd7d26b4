/*
 * Request naming a system setting as a string, with optional group and id and a string Data
 * payload.
 */
using CoreDto = TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto 
{ 
	public class SystemSettingsRequest: IServiceDto
	{
		public string SystemSetting { get; set; }
        public int? GroupId { get; set; }
       	public int? Id { get; set; }
        public string Data { get; set; }
    }
}
