/*
 * A permission by id, with a custom label and whether the role holds it.
 */
namespace TELRETIA.Portable.DTO
{
    public class RolePermissionDto
    {
        public int Id { get; set; }
        public string CustomLabel { get; set; }
        public bool HasPermission { get; set; }
    }
}
