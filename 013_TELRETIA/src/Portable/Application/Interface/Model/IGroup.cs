/*
 * Contract for a group: an integer ID and a name.
 */
namespace TELRETIA.Portable.Application.Interface.Model
{
    public interface IGroup
    {
        int ID { get; set; }
        string Name { get; set; }
    }
}
