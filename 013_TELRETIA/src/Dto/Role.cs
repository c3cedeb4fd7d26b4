/*
 * Role record with an id, a name and an IsSystemMemberRole flag.
 */
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class Role
	{
		public int Recorder { get; set; }
		public string RecordDate { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public bool IsSystemMemberRole { get; set; }
	}
}
