/*
 * The permissions a role has on one module: read, write, print, delete and create flags, an
 * inactive flag and whether the module is enabled for the group.
 */
namespace TELRETIA.Portable.DTO
{
    public class RoleModulePermissionDTO
    {
        public bool IsInactive { get; set; }
        public int ModuleID { get; set; }

        public int RoleModuleID { get; set; }
        public string RoleModuleName { get; set; }
        public bool CanRead { get; set; }
        public bool CanWrite { get; set; }
        public bool CanPrint { get; set; }
        public bool CanDelete { get; set; }
        public bool CanCreate { get; set; }
        public bool IsModuleEnabled { get; set; }

        public RoleModulePermissionDTO() { }
        /// <summary>
        /// The parameter order differs from the property order, with isInactive placed between
        /// print and delete. ModuleID is not set by this constructor.
        /// </summary>
        public RoleModulePermissionDTO(int aRoleModuleId, string aRoleModuleName, bool read, bool write, bool print, bool isInactive, bool delete, bool create, bool isModuleEnabledForGroup)
        {
            this.RoleModuleID = aRoleModuleId;
            this.RoleModuleName = aRoleModuleName;
            this.CanRead = read;
            this.CanWrite = write;
            this.CanPrint = print;
            this.IsInactive = isInactive;
            this.CanDelete = delete;
            this.CanCreate = create;
            this.IsModuleEnabled = isModuleEnabledForGroup;
        }

        /// <summary>
        /// Returns false for an inactive entry, otherwise true if any of the five flags is set.
        /// IsModuleEnabled is not checked, so read-only access on a disabled module still returns
        /// true.
        /// </summary>
        public bool HasScreenAccess()
        {
            if (IsInactive)
                return false;

            return CanRead || CanWrite || CanPrint || CanDelete || CanCreate;
        }
    }
}
