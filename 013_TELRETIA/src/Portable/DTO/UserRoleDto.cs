/*
 * A user's role in a group, with the role name and lists of module and role permissions. The
 * constructor creates both lists empty, so they are non-null on a new instance.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    public class UserRoleDto
    {
        public int GroupId { get; set; }
        public int UserId { get; set; }
        public List<RoleModulePermissionDTO> ModulePermissions { get; set; }
        public List<RolePermissionDto> RolePermissions { get; set; }
        
        public string RoleName { get; set; }

        public UserRoleDto() {
            this.ModulePermissions = new List<RoleModulePermissionDTO>();
            this.RolePermissions = new List<RolePermissionDto>();
        }
    }
}
