/*
 * Response carrying a list of users together with a status.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;


namespace TELRETIA.Dto
{
	public class UserListResponse : IHasResponseStatus
	{
		public UserListResponse()
		{
			ResponseStatus = new ResponseStatus();
			ResponseStatus.Errors = new List<ResponseError>();
		}

		/// <summary>
		/// The constructor leaves this list unset, so it stays null until filled.
		/// </summary>
		public List<User> userResponse { get; set; }

		public ResponseStatus ResponseStatus { get; set; }
	}
}
