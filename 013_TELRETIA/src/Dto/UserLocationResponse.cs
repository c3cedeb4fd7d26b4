/*
 * Response returning location records along with an error message and a result code.
 */
using System.Collections.Generic;
namespace TELRETIA.Dto
{
	public class UserLocationResponse
	{
		public UserLocationResponse()
		{
			// Both strings start empty rather than null, while Records stays null until set.
			ErrorMessage = "";
			ResultCode = "";
		}
		public IEnumerable<UserLocation> Records { get; set; }
		public string ErrorMessage { get; set; }
		public string ResultCode { get; set; }
	}
}
