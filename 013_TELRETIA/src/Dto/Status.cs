/*
 * Status lookup with an id, a StatusValue and a CustomLabel; every non-string field is nullable.
 */
using CoreDto = TELRETIA.Dto;
using SQLite;

namespace TELRETIA.Dto
{
	public class Status
	{
	    public bool? IsInactive { get; set; }
	    public string RecordDate { get; set; }
	    public int? Recorder { get; set; }
		public int? Id { get; set; }
		public string StatusValue { get; set; }
		public string CustomLabel { get; set; }
	}
}
