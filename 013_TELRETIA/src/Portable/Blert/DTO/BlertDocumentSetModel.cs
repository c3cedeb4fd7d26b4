/*
 * Describes a document set tied to an entity, with its type, group associations, files and
 * mappings. The constructor creates all three lists empty, so callers can add to them at once
 * without a null check.
 */
using System.Collections.Generic;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Portable.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class BlertDocumentSetModel
    {
        public int ID { get; set; }
        public string Notes { get; set; }
        public string EntityId { get; set; }
        public string Entity { get; set; }
        public DocumentSetType Type { get; set; }
        public List<BlertDocumentSetAssociationModel> Associations { get; set; }
        public List<DocumentSetFileModel> Files { get; set; }
        public List<DocumentSetMappingModel> Mappings { get; set; }

        public BlertDocumentSetModel()
        {
            // Fresh empty lists per instance, so separate document sets never share a collection.
            Associations = new List<BlertDocumentSetAssociationModel>();
            Files = new List<DocumentSetFileModel>();
            Mappings = new List<DocumentSetMappingModel>();
        }
    }
}
