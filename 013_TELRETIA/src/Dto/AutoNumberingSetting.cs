/*
 * Carries one nullable auto-number flag for a group and report type pair.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace TELRETIA.Dto
{
	public class AutoNumberingSetting
	{
		public int? GroupId { get; set; }
		public int? ReportTypeId { get; set; }
		public bool? IsAutoNumber { get; set; }
	}
}
