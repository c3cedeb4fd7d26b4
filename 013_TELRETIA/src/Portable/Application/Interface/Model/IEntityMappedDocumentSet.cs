/*
 * Contract for the documents of one named entity: top-level category nodes and a flat file list,
 * with methods taking plain values to add a category, which is returned, or a file.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IEntityMappedDocumentSet
    {
        string EntityName { get; set; }
        List<IEntityMappedDocumentCategory> Categories { get; }
        List<IEntityMappedDocumentFile> Files { get; }
        IEntityMappedDocumentCategory AddCategory(int? documentSetId, string name, string notes);
        void AddFile(int documentSetId, int fileId, string contentType, string extension, string name, string originalName, long size);
    }
}
