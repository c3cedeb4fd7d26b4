/*
 * Permission record with an ID, a Name, a CustomLabel and a Description, plus the usual inactive
 * flag, record date and recorder.
 */
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
	public class RolePermission
	{
		public bool IsInactive { get; set; }
		public string RecordDate { get; set; }
		public int Recorder { get; set; }
		public int ID { get; set; }
		public string Name { get; set; }
		public string CustomLabel { get; set; }
		public string Description { get; set; }
	}
}
