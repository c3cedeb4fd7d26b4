/*
 * Request carrying one group member plus optional name, user, group and id filters.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class UserGroupsRequest : IServiceDto
	{
		public GroupMember GroupMember { get; set; }
		public string Name { get; set; }
		public int? userId { get; set; }
		public int? GroupId { get; set; }
		public int? Id { get; set; }
	}
}
