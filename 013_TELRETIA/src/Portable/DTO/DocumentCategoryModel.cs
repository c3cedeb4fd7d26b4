using Newtonsoft.Json;
using TELRETIA.Application.Utility.Json;
using TELRETIA.Portable.Application.Interface.Model;
using TELRETIA.Portable.Core.Interface.Model;
using System;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Entity representing a document category
    /// </summary>
    public class EditableDocumentCategoryModel
    {
        /// <summary>
        /// Gets or sets id, PK
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the name of the category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the notes
        /// </summary>
        public string Notes { get; set; }
    }

    /// <summary>
    /// Document category
    /// </summary>
    public class DocumentCategoryModel : EditableDocumentCategoryModel, IDocumentCategoryTree, TELRETIA.Portable.Application.Interface.Model.IDocumentCategory
    {
        /// <summary>
        /// Initializes a new instance of the DocumentCategoryModel class
        /// </summary>
        public DocumentCategoryModel()
        {
            // Created empty so the tree can be built without a null check.
            SubCategories = new List<IDocumentCategoryTree>();
        }

        /// <summary>
        /// Gets or sets the full path string for the document category
        /// </summary>
        public string FullString { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent document category if any
        /// </summary>
        public int? ParentID { get; set; }

        /// <summary>
        /// Gets or sets the subcategories
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<DocumentCategoryModel, IDocumentCategoryTree>))]
        public ICollection<IDocumentCategoryTree> SubCategories { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the document category is inactive
        /// </summary>
        public bool IsInactive { get; set; }

        /// <summary>
        /// Gets date with seconds that the document category was created
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Gets the user id that recorded the document category
        /// </summary>
        public int Recorder { get; set; }

        /// <summary>
        /// Gets or sets the order of this category in its current branch
        /// </summary>
        public int Order { get; set; }
    }
}
