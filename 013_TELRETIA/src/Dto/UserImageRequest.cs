/*
 * Request with optional user, group and id filters for looking up user images.
 */
using TELRETIA.Dto.Interface;
using SQLite;
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
    public class UserImageRequest: IServiceDto
    {
        public int? userId { get; set; }
        public int? GroupId { get; set; }
        public int? Id { get; set; }

    }
}
