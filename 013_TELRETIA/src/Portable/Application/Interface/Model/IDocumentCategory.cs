/*
 * Contract for a document category: ID, name, notes, sort order and a nullable parent ID.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentCategory
    {
        int ID { get; set; }
        string Category { get; set; }
        string Notes { get; set; }
        int? ParentID { get; set; }
        int Order { get; set; }
    }
}
