/*
 * EntityRequest is the service message for entity calls. It carries an Entity body plus optional
 * filters and options: group, id, thumbnail size, a name-or-SSN search string and a
 * duplicate-removal flag.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class EntityRequest : IServiceDto
    {
        public Entity Entity { get; set; }
        public int? GroupId { get; set; }
        public int? Id { get; set; }
        public int? thumbnailHeight { get; set; }
        public int? thumbnailWidth { get; set; }
        public string nameOrSSN { get; set; }
        public bool? IsRemoveDuplicateMasterNames { get; set; }
    }
}
