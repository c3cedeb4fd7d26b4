/*
 * Contract tying a group to a mapped entity's ID and name and its mapping type.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentSetMapping
    {
        Core.Interface.Model.IDocumentSetMappingEntity Entity { get; set; }
        TELRETIA.Common.Enums.DocumentSetMappingType EntityType { get; set; }
        IGroup Group { get; set; }
    }
}
