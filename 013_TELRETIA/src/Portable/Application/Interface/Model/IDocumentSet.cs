/*
 * Contract for a document set tied to an entity by ID and name, holding lists of group
 * associations, files and mappings. Each list has an Add method that takes the plain values for
 * one new item rather than a built object.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IDocumentSet
    {
        int ID { get; set; }
        string Notes { get; set; }
        string EntityId { get; set; }
        string Entity { get; set; }
        IList<IDocumentSetAssociation> Associations { get; set; }
        IList<IDocumentSetFile> Files { get; set; }
        IList<IDocumentSetMapping> Mappings { get; set; }
        void AddAssociation(int id, string name, string notes);
        void AddFile(int? groupId, int fileId, string name, string extension, string contentType, long size, string customName);
        void AddMapping(int? groupId, string groupName, string entityId, string entityName, TELRETIA.Common.Enums.DocumentSetMappingType entityType);
    }
}
