/*
 * Request carrying one user plus optional group, group list, id and permission-filter values.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class UserRequest : IServiceDto
	{
		public User User { get; set; }
		public int? GroupId { get; set; }
		public System.Collections.Generic.List<int> GroupIds { get; set; }
		public int? Id { get; set; }
		public int? UserIdPermissionFilter { get; set; }
	}
}
