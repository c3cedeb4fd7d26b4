/*
 * Contract for a document file: original and custom names, size, content bytes and type, a GUID
 * reference, a checksum and an overwrite flag.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentFile
    {
        string OriginalName { get; set; }
        string CustomName { get; set; }
        long Size { get; set; }
        byte[] Content { get; set; }
        string ContentType { get; set; }
        System.Guid Reference { get; set; }
        string Checksum { get; set; }
        bool Overwrite { get; set; }
    }
}
