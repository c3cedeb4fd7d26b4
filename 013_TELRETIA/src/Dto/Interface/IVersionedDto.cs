/*
 * Exposes a read-only Version. Each model shown here sets it to 1 in its constructor.
 */
namespace TELRETIA.Dto.Interface
{
	public interface IVersionedDto
	{
		int Version { get; }
	}
}
