/*
 * Contract for a category node in a tree: name, notes, a nullable document set ID and child nodes,
 * plus a method returning a new sub-category.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IEntityMappedDocumentCategory
    {
        string Name { get; set; }
        int? DocumentSetId { get; set; }
        string Notes { get; set; }
        List<IEntityMappedDocumentCategory> Items { get; }
        IEntityMappedDocumentCategory AddSubCategory(int? documentSetId, string name, string notes);
    }
}
