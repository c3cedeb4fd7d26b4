/*
 * Holds the same fields, with the same names and types, as QuickNote, kept as a separate type that
 * also implements IServiceDto.
 */
using TELRETIA.Dto.Interface;
using CoreDto = TELRETIA.Dto;

namespace TELRETIA.Dto
{
	public class QuickNoteSQLite : IServiceDto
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
