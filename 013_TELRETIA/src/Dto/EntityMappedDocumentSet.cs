/*
 * EntityMappedDocumentSet gathers the categories and files that belong to one named entity.
 * Callers that work through IEntityMappedDocumentSet read copies of the lists and add entries
 * through AddCategory and AddFile, which build the concrete objects and append them to the
 * internal lists.
 */
using TELRETIA.Portable.Application.Interface.Model;
using System.Collections.Generic;
using System.Linq;

namespace TELRETIA.Dto
{
    public class EntityMappedDocumentSet : IEntityMappedDocumentSet
    {
        public string EntityName { get; set; }

        public List<EntityMappedDocumentCategory> Categories { get; set; }

        public List<EntityMappedDocumentFile> Files { get; set; }

        /// <summary>
        /// Both lists start empty, so the interface getters and Add methods work without null
        /// checks. If either public list is later set to null, the matching interface getter throws
        /// inside Cast.
        /// </summary>
        public EntityMappedDocumentSet()
        {
            Categories = new List<EntityMappedDocumentCategory>();
            Files = new List<EntityMappedDocumentFile>();
        }

        string IEntityMappedDocumentSet.EntityName { get => EntityName; set => EntityName = value; }
        /// <summary>
        /// Each read builds a new list with Cast and ToList. Adding to or removing from the
        /// returned list leaves Categories unchanged, so new entries must go through AddCategory.
        /// </summary>
        List<IEntityMappedDocumentCategory> IEntityMappedDocumentSet.Categories { get => Categories.Cast<IEntityMappedDocumentCategory>().ToList(); }
        List<IEntityMappedDocumentFile> IEntityMappedDocumentSet.Files { get => Files.Cast<IEntityMappedDocumentFile>().ToList(); }

        /// <summary>
        /// The new category is appended, and it is returned so the caller can keep working with the
        /// same instance that sits in Categories.
        /// </summary>
        IEntityMappedDocumentCategory IEntityMappedDocumentSet.AddCategory(int? documentSetId, string name, string notes)
        {
            var model = new EntityMappedDocumentCategory() { Name = name, DocumentSetId = documentSetId, Notes = notes };
            Categories.Add(model);
            return model;
        }

        /// <summary>
        /// Unlike AddCategory, this takes a non-nullable set id and returns nothing. The file is
        /// only appended to Files.
        /// </summary>
        void IEntityMappedDocumentSet.AddFile(int documentSetId, int fileId, string contentType, string extension, string name, string originalName, long size)
        {
            var model = new EntityMappedDocumentFile
            {
                ContentType = contentType,
                DocumentSetId = documentSetId,
                Extension = extension,
                FileId = fileId,
                Name = name,
                OriginalName = originalName,
                Size = size
            };
            Files.Add(model);
        }
    }
}
