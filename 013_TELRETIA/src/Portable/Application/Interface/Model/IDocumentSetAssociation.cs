/*
 * Contract pairing an IGroup with notes.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentSetAssociation
    {
        IGroup Group { get; set; }
        string Notes { get; set; }
    }
}
