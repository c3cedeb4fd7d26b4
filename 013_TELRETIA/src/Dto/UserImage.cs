/*
 * Image bytes for a user, keyed by pk_UserImage and linked through fk_User, with an optional
 * group.
 */
using CoreDto = TELRETIA.Dto;
using SQLite;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class UserImage : IServiceDto
	{
		public int pk_UserImage { get; set; }

		public int fk_User { get; set; }

		public byte[] Image { get; set; }

        public int? GroupId { get; set; }
	}
}
