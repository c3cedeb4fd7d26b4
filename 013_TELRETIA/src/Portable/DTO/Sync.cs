// The guard tour and notification DTOs import this namespace; none of its types are used by them.
namespace TELRETIA.Portable.DTO.Sync
{
}
