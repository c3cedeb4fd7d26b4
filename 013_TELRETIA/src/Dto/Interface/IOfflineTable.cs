/*
 * Requires an Id that is a nullable integer, so an implementer may have no Id.
 */
namespace TELRETIA.Dto.Interface
{
	public interface IOfflineTable
	{
		int? Id { get; set; }
	}
}
