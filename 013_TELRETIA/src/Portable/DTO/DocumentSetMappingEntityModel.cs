using TELRETIA.Portable.Core.Interface.Model;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document set mapping entity model
    /// </summary>
    public class DocumentSetMappingEntityModel : IDocumentSetMappingEntity
    {
        /// <summary>
        /// Gets or sets the unique id
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }
    }
}
