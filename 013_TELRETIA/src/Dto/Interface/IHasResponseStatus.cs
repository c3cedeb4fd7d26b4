/*
 * Requires a type to carry a ResponseStatus that can be both read and set.
 */
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto.Interface
{
	public interface IHasResponseStatus
	{
		ResponseStatus ResponseStatus { get; set; }
	}
}
