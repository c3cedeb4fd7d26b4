/*
 * Separates permissions granted per module (0) from those granted per role (1).
 */
namespace TELRETIA.Dto
{
    public enum PermissionType
    {
        ModulePermission = 0,
        RolePermission = 1
    }
}
