/*
 * Session record and a list response wrapper. A session holds its id, user, created and expiry
 * times as strings, IP address and server name, and the wrapper creates its list and status in the
 * constructor.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
	public class SessionManager
	{
		public string SessionId { get; set; }
		public int? UserId { get; set; }
		/// <summary>
		/// Created and Expires are strings, so nothing here parses or compares them as times.
		/// </summary>
		public string Created { get; set; }
		public string Expires { get; set; }
		public string IPAddress { get; set; }
		public string ServerName { get; set; }
		public int? xtype { get; set; }
	}

	public class SessionManagerListResponse : IHasResponseStatus
	{
		public SessionManagerListResponse()
		{
			// The session list starts empty, and the status error list is ready for appending.
			sessionManagerResponse = new List<SessionManager>();
			ResponseStatus = new ResponseStatus();
			ResponseStatus.Errors = new List<ResponseError>();
		}

		public List<SessionManager> sessionManagerResponse { get; set; }

		public ResponseStatus ResponseStatus { get; set; }
	}
}
