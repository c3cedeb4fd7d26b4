/*
 * Contract for a mapped entity: a string ID and a name.
 */
namespace TELRETIA.Portable.Core.Interface.Model
{
    public interface IDocumentSetMappingEntity
    {
        string ID { get; set; }
        string Name { get; set; }
    }
}
