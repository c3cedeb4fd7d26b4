/*
 * Request carrying one session record, an optional group and a string Id.
 */
using CoreDto = TELRETIA.Dto;
using System.Net.NetworkInformation;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
	public class SessionManagerRequest : IServiceDto
	{
		public int? GroupId { get; set; }

		public SessionManager sessionManager { get; set; }

		public string Id { get; set; }
	}
}
