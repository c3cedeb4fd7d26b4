using System;
using System.Collections.Generic;
using System.Linq;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Entity representing a document category
    /// </summary>
    public class DocumentCategory
    {
        /// <summary>
        /// The first level id for document management
        /// </summary>
        public const Int32 DOCMAN_FIRST_LEVEL_ID = 1;

        /// <summary>
        /// The id for blert:General
        /// </summary>
        public const Int32 BLERT_FIRST_LEVEL_ID = 5000;

        /// <summary>
        /// Initializes a new instance of the DocumentCategory class
        /// </summary>
        protected DocumentCategory()
        {
            // Leaves the parent and ID unset and does no validation. Only the public constructor
            // enforces a name and a parent.
            this.SubCategories = new List<DocumentCategory>();
            this.SubTree = new List<DocumentCategory_Tree>();
        }

        /// <summary>
        /// Initializes a new instance of the DocumentCategory class
        /// </summary>
        /// <param name="recorder">Fk user</param>
        /// <param name="category">Document category name</param>
        /// <param name="parent">Document category parent</param>
        public DocumentCategory(Int32 recorder, String category, DocumentCategory parent)
        {
            // A category must have a non-blank name and a parent, so the root can never be created
            // through this constructor.
            if (String.IsNullOrWhiteSpace(category))
            {
                throw new InvalidOperationException("Category name cannot be null or empty");
            }
            if (parent == null)
            {
                throw new InvalidOperationException("Parent cannot be null");
            }

            this.SubCategories = new List<DocumentCategory>();
            this.SubTree = new List<DocumentCategory_Tree>();
            this.Category = category;
            this.RecordDate = DateTime.Now;
            this.Recorder = recorder;

            // Attaching through MoveTo sets Parent, ParentID and Order, and puts this category
            // last among its new siblings.
            this.MoveTo(parent);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this entity is inactive
        /// </summary>
        public Boolean IsInactive { get; set; }

        /// <summary>
        /// Gets the date with seconds that this user was created.
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Gets fk of user that created this record.
        /// </summary>
        /// <remarks>
        /// FK User
        /// </remarks>
        public Int32 Recorder { get; set; }

        /// <summary>
        /// Gets id, PK
        /// </summary>
        public virtual Int32 ID { get; private set; }

        /// <summary>
        /// Gets or sets the name of the category
        /// </summary>
        public String Category { get; set; }

        /// <summary>
        /// Gets or sets the full path to the category
        /// </summary>
        public String FullString { get; set; }

        /// <summary>
        /// Gets ParentID is the value of the Id of this category's parent.
        /// </summary>
        /// <remarks>
        /// Self referencing fk
        /// </remarks>
        public virtual Int32? ParentID { get; protected set; }

        /// <summary>
        /// Gets or sets the order of this category in its current branch
        /// </summary>
        public Int32 Order { get; protected set; }

        /// <summary>
        /// Gets or sets the parent category
        /// </summary>
        public virtual DocumentCategory Parent { get; set; }

        /// <summary>
        /// Gets or sets the list of all sub categories within this category
        /// </summary>
        public virtual ICollection<DocumentCategory> SubCategories { get; set; }

        /// <summary>
        /// Gets or sets the sub tree information, used for recursive queries
        /// </summary>
        public virtual ICollection<DocumentCategory_Tree> SubTree { get; set; }

        /// <summary>
        /// Add the given category to this category's branch
        /// </summary>
        /// <param name="child">Document category to add</param>
        public void Add(DocumentCategory child)
        {
            child.Parent = this;
            // ParentID copies the parent's ID at the moment of the call. If the parent has not
            // been saved yet and has ID 0, the child gets 0.
            child.ParentID = this.ID;
            // The new child is appended at the end. For example, with 3 siblings it gets Order 4.
            child.Order = this.SubCategories.Count() + 1;

            this.SubCategories.Add(child);
        }

        /// <summary>
        /// Remove the given category from this category's branch
        /// </summary>
        /// <param name="child">Document category to remove</param>
        public void Remove(DocumentCategory child)
        {
            // After removal the remaining siblings are renumbered. For example, removing Order 2
            // from 1,2,3,4 leaves 1,2,3.
            this.SubCategories.Remove(child);
            child.ParentID = null;
            child.Parent = null;
            this.Reorder();
        }

        /// <summary>
        /// Move this category into the given branch
        /// </summary>
        /// <param name="newParent">Document category for the parent</param>
        public void MoveTo(DocumentCategory newParent)
        {
            if (newParent == null)
            {
                // Moving to a null parent is not allowed; use Remove on the parent to detach a
                // category.
                throw new ArgumentNullException("newParent");
            }

            // No need to move
            if (this.Parent != null && newParent.ID == this.Parent.ID)
            {
                // The current parent is compared by ID, not by reference. A different instance
                // with the same ID counts as no move, and the order is unchanged.
                return;
            }

            // Remove from existing branch
            if (this.Parent != null)
            {
                // Detach first so the old branch is renumbered before the category is appended to
                // the new one.
                this.Parent.Remove(this);
            }

            // Attach to new branch
            newParent.Add(this);
        }

        /// <summary>
        /// Change the order of the given child document category
        /// </summary>
        /// <param name="current">Document category to target</param>
        /// <param name="newOrder">Current order will be changed to this value</param>
        public void ChangeChildOrder(DocumentCategory current, Int32 newOrder)
        {
            // Current order number
            Int32 oldOrder = current.Order;

            // Check that orders are different
            if (oldOrder == newOrder)
            {
                // Nothing changes when the order is the same, including the orders of the
                // siblings.
                return;
            }

            // Grab records and order them by the order property
            DocumentCategory[] records = this.SubCategories.OrderBy(p => p.Order).ToArray();

            // Positions i are 1-based and follow the current sort by Order. For example, with 1 to
            // 5 and moving 2 to 4, positions 3 and 4 become 2 and 3 and position 2 becomes 4.
            // Moving 4 to 2 makes positions 2 and 3 become 3 and 4.
            for (Int32 i = 1; i <= records.Length; i++)
            {
                DocumentCategory record = records[i - 1];

                if (i == oldOrder)
                {
                    record.Order = newOrder; // Order changed to user preference
                    continue;
                }

                if (oldOrder > newOrder && i >= newOrder && i <= oldOrder)
                {
                    record.Order = i + 1; // Increase by user preference
                    continue;
                }

                if (oldOrder < newOrder && i >= oldOrder && i <= newOrder)
                {
                    record.Order = i - 1; // Reorder as it should
                    continue;
                }

                // Siblings outside the moved range are renumbered to their position, which also
                // closes any gaps.
                record.Order = i; // Reorder as it should
            }
        }

        /// <summary>
        /// Reset the order so that all siblings are in consecutive numbering
        /// </summary>
        private void Reorder()
        {
            // Sorting is by the current Order and then renumbering from 1, which keeps the
            // relative order.
            DocumentCategory[] records = this.SubCategories.OrderBy(p => p.Order).ToArray();

            for (Int32 i = 1; i <= records.Length; i++)
            {
                DocumentCategory record = records[i - 1];
                record.Order = i;
            }
        }
    }
}
