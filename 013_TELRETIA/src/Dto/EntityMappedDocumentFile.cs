/*
 * EntityMappedDocumentFile describes one stored file in a document set: its id, its owning set,
 * its content type, its extension, its two names and its size in a long.
 */
using TELRETIA.Portable.Application.Interface.Model;
namespace TELRETIA.Dto
{
    public class EntityMappedDocumentFile : IEntityMappedDocumentFile
    {
        public int DocumentSetId { get; set; }
        public int FileId { get; set; }
        public string ContentType { get; set; }
        public string Extension { get; set; }
        public string Name { get; set; }
        public string OriginalName { get; set; }
        public long Size { get; set; }
    }
}
