/*
 * A tree of named document categories. Each node keeps its children in Items, which the
 * constructor creates empty. The interface is implemented explicitly, and its Name, DocumentSetId
 * and Notes forward to the public properties. Through the interface, AddSubCategory appends a new
 * child node and returns it.
 */
using IEntityMappedDocumentCategory = TELRETIA.Portable.Application.Interface.Model.IEntityMappedDocumentCategory;
using System.Collections.Generic;
using System.Linq;

namespace TELRETIA.Dto
{
    public class EntityMappedDocumentCategory
        : IEntityMappedDocumentCategory
    {
        string IEntityMappedDocumentCategory.Name { get => Name; set => Name = value; }
        int? IEntityMappedDocumentCategory.DocumentSetId { get => DocumentSetId; set => DocumentSetId = value; }
        string IEntityMappedDocumentCategory.Notes { get => Notes; set => Notes = value; }

        /// <summary>
        /// Category Name e.g., "1.01 EXTERIOR" or "1.04 EXTERIOR"
        /// </summary>
        public string Name { get; set; }
        public int? DocumentSetId { get; set; }
        public string Notes { get; set; }
        public List<EntityMappedDocumentCategory> Items { get; set; }

        List<IEntityMappedDocumentCategory> IEntityMappedDocumentCategory.Items
        {
            // Each get builds a new list. Adding to or removing from the returned list does not
            // change Items.
            get { return this.Items.Cast<IEntityMappedDocumentCategory>().ToList(); }
        }

        // Required for interface return
        IEntityMappedDocumentCategory IEntityMappedDocumentCategory.AddSubCategory(
            int? documentSetId,
            string name,
            string notes)
        {
            var result = new EntityMappedDocumentCategory
            {
                Name = name,
                DocumentSetId = documentSetId,
                Notes = notes
            };
            // The child goes into this node's own Items list, so later reads through either Items
            // view include it.
            this.Items.Add(result);

            return result;
        }
        
        public EntityMappedDocumentCategory()
        {
            // AddSubCategory and the interface Items getter both use this list directly and expect
            // it to be non-null.
            this.Items = new List<EntityMappedDocumentCategory>();
        }
    }
}
