/*
 * Response carrying a list of quick notes together with a status.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
	public class QuickNoteListResponse : IHasResponseStatus
	{
		public QuickNoteListResponse()
		{
			ResponseStatus = new ResponseStatus();
			ResponseStatus.Errors = new List<ResponseError>();
		}

		/// <summary>
		/// The constructor does not set NoteResponse, so it stays null until filled.
		/// </summary>
		public List<QuickNote> NoteResponse { get; set; }

		public ResponseStatus ResponseStatus { get; set; }
	}
}
