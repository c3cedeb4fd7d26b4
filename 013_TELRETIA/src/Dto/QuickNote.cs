/*
 * Quick note record holding note text, an abbreviation and a group, plus the usual inactive flag,
 * string record date and recorder.
 */
using CoreDto = TELRETIA.Dto;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class QuickNote : IServiceDto
	{
		public bool IsInactive { get; set; }
		public string RecordDate { get; set; }
		public int Recorder { get; set; }
		public int? Id { get; set; }
		public string QuickNotes { get; set; }
		public string Abbreviation { get; set; }
		public int? GroupId { get; set; }

	}
}
