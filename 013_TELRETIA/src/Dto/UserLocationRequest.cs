/*
 * Request carrying a batch of location readings in Records.
 */
using System.Collections.Generic;
namespace TELRETIA.Dto
{
	public class UserLocationRequest
	{
		public List<UserLocation> Records { get; set; }
	}
}
