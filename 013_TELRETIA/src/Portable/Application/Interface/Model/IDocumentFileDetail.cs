/*
 * Contract for a document file's details: names, size, content type, a recorder name, a record
 * date and that date as text.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentFileDetail
    {
        string OriginalName { get; set; }
        string CustomName { get; set; }
        long Size { get; set; }
        string ContentType { get; set; }
        string Recorder { get; set; }
        System.DateTime RecordDate { get; set; }
        string RecordDateFormatted { get; set; }
    }
}
