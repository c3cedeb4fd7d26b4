using Newtonsoft.Json;
using TELRETIA.Application.Utility.Json;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.Application.Interface.Model;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document set
    /// </summary>
    public class DocumentSetModel : TELRETIA.Portable.Application.Interface.Model.IDocumentSet
    {
        /// <summary>
        /// Initializes a new instance of the DocumentSetModel class
        /// </summary>
        public DocumentSetModel()
        {
            // All three lists are created here so the Add helpers never hit a null. The JSON
            // converters map the interface entries to these concrete models.
            Associations = new List<IDocumentSetAssociation>();
            Files = new List<IDocumentSetFile>();
            Mappings = new List<IDocumentSetMapping>();
        }

        /// <summary>
        /// Gets or sets the unique id of the document set
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the document set notes
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the id of the entity associated with the document set
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// Gets or sets the entity associated with the document set
        /// </summary>
        public string Entity { get; set; }

        /// <summary>
        /// Gets or sets the document set type
        /// </summary>
        public DocumentSetType Type { get; set; }

        /// <summary>
        /// Gets or sets the list of mapped groups
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<DocumentSetAssociationModel, IDocumentSetAssociation>))]
        public IList<IDocumentSetAssociation> Associations { get; set; }

        /// <summary>
        /// Gets or sets the list of mapped documents
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<DocumentSetFileModel, IDocumentSetFile>))]
        public IList<IDocumentSetFile> Files { get; set; }

        /// <summary>
        /// Gets or sets the list of mapped groups, users and source ids
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<DocumentSetMappingModel, IDocumentSetMapping>))]
        public IList<IDocumentSetMapping> Mappings { get; set; }

        /// <summary>
        /// Add a document set association
        /// </summary>
        /// <param name="id">Association unique group id</param>
        /// <param name="name">Association group name</param>
        /// <param name="notes">Association notes</param>
        public void AddAssociation(int id, string name, string notes)
        {
            // The group is built from only its id and name, with no other GroupModel fields set.
            Associations.Add(new DocumentSetAssociationModel { Group = new GroupModel { ID = id, Name = name }, Notes = notes });
        }

        /// <summary>
        /// Add a document set file
        /// </summary>
        /// <param name="groupId">File mapping group unique id</param>
        /// <param name="fileId">File unique id</param>
        /// <param name="name">File name</param>
        /// <param name="extension">File extension</param>
        /// <param name="contentType">File content type</param>
        /// <param name="size">File size</param>
        /// <param name="customName">File custom name</param>
        public void AddFile(int? groupId, int fileId, string name, string extension, string contentType, long size, string customName)
        {
            // OriginalName is not set by this helper.
            Files.Add(new DocumentSetFileModel { GroupId = groupId, FileId = fileId, Name = name, Extension = extension, ContentType = contentType, Size = size, CustomName = customName });
        }

        /// <summary>
        /// Add a document set mapping
        /// </summary>
        /// <param name="groupId">Mapping group id</param>
        /// <param name="groupName">Mapping group name</param>
        /// <param name="entityId">Mapping entity id</param>
        /// <param name="entityName">Mapping entity name</param>
        /// <param name="entityType">Mapping entity type</param>
        public void AddMapping(int? groupId, string groupName, string entityId, string entityName, DocumentSetMappingType entityType)
        {
            // A mapping without a group id is still added, with Group set to null. Readers of
            // Mappings must allow a null Group.
            if (groupId != null)
            {
                Mappings.Add(new DocumentSetMappingModel { Group = new GroupModel { ID = groupId.Value, Name = groupName }, EntityType = entityType, Entity = new DocumentSetMappingEntityModel { ID = entityId, Name = entityName } });
            }
            else
            {
                Mappings.Add(new DocumentSetMappingModel { Group = null, EntityType = entityType, Entity = new DocumentSetMappingEntityModel { ID = entityId, Name = entityName } });
            }
        }
    }
}
