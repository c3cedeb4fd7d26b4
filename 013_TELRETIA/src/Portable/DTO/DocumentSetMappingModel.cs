using Newtonsoft.Json;
using TELRETIA.Application.Utility.Json;
using TELRETIA.Common.Enums;
using TELRETIA.Portable.Application.Interface.Model;
using TELRETIA.Portable.Core.Interface.Model;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document set mapping
    /// </summary>
    public class DocumentSetMappingModel : IDocumentSetMapping
    {
        /// <summary>
        /// Gets or sets the entity type
        /// </summary>
        [JsonConverter(typeof(ConcreteTypeConverter<DocumentSetMappingEntityModel>))]
        public IDocumentSetMappingEntity Entity { get; set; }

        /// <summary>
        /// Gets or sets the document set entity type
        /// </summary>
        public DocumentSetMappingType EntityType { get; set; }

        /// <summary>
        /// Gets or sets the document set mapped group
        /// </summary>
        [JsonConverter(typeof(ConcreteTypeConverter<GroupModel>))]
        public IGroup Group { get; set; }
    }
}
