/*
 * Contract for a file listed under an entity: document set ID, file ID, names, extension, content
 * type and size.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IEntityMappedDocumentFile
    {
        int DocumentSetId { get; set; }
        int FileId { get; set; }
        string ContentType { get; set; }
        string Extension { get; set; }
        string Name { get; set; }
        string OriginalName { get; set; }
        long Size { get; set; }
    }
}
