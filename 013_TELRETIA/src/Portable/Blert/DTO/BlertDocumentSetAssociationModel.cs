/*
 * Links a document set to one group and holds free-text notes about that link.
 */
using TELRETIA.Portable.DTO;

namespace TELRETIA.Portable.Blert.DTO
{
    public class BlertDocumentSetAssociationModel
    {
        public GroupModel Group { get; set; }
        public string Notes { get; set; }
    }
}
