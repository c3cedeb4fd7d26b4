/*
 * Contract for a category tree node: its full text and its child nodes.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.Core.Interface.Model
{
    public interface IDocumentCategoryTree
    {
        string FullString { get; set; }
        ICollection<IDocumentCategoryTree> SubCategories { get; set; }
    }
}
