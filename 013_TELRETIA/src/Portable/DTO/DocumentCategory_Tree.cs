using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Entity representing a document category recursive relationship
    /// </summary>
    public class DocumentCategory_Tree
    {
        /// <summary>
        /// Gets or sets the parent id
        /// </summary>
        public Int32? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the child id
        /// </summary>
        public Int32? ChildId { get; set; }

        /// <summary>
        /// Gets or sets the depth
        /// </summary>
        public Int32 Depth { get; set; }
    }
}
