/*
 * Narrative text of a report with its own int Id and a NarrativeVersion number, plus the usual
 * inactive flag, record date and recorder.
 */
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class ReportNarrative
	{
	    public bool IsInactive { get; set; }
	    public string RecordDate { get; set; }
	    public int Recorder { get; set; }
	    public int Id { get; set; }
	    public string ReportId { get; set; }
	    public string Narrative { get; set; }
	    public int NarrativeVersion { get; set; }
	}
}
