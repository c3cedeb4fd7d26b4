using Newtonsoft.Json;
using TELRETIA.Application.Utility.Json;
using TELRETIA.Portable.Application.Interface.Model;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document set association
    /// </summary>
    public class DocumentSetAssociationModel : TELRETIA.Portable.Application.Interface.Model.IDocumentSetAssociation
    {
        /// <summary>
        /// Gets or sets the associated document set group
        /// </summary>
        [JsonConverter(typeof(ConcreteTypeConverter<GroupModel>))]
        public IGroup Group { get; set; }

        /// <summary>
        /// Gets or sets the associated document set notes
        /// </summary>
        public string Notes { get; set; }
    }
}
