/*
 * Contract for a short file reference: ID, name, extension and a DocumentFileType value.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentFileReference
    {
        int ID { get; set; }
        string Name { get; set; }
        string Extension { get; set; }
        TELRETIA.Common.Enums.DocumentFileType Type { get; set; }
    }
}
