/*
 * Minimal group with an id and a name, exposed through the IGroup interface.
 */
using TELRETIA.Portable.Application.Interface.Model;

namespace TELRETIA.Portable.DTO
{
    public class GroupModel : IGroup
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
