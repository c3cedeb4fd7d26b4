/*
 * Requires a nullable GroupId on every implementing service object.
 */
namespace TELRETIA.Dto.Interface
{
	public interface IServiceDto
	{
		int? GroupId { get; set; }
	}
}
