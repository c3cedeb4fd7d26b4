/*
 * Links a member role to a module through five access flags for read, write, print, remove and
 * create, each a plain bool that defaults to false.
 */
namespace TELRETIA.Dto
{
    using SQLite;

    public class Permission 
    {
        public int? Recorder { get; set; }
        public string RecordDate { get; set; }
        public int? MemberRoleId { get; set; }
        public int? ModuleId { get; set; }
        public int? MemberRoleModuleId { get; set; }
        public bool IsReader { get; set; }
        public bool IsWriter { get; set; }
        public bool IsPrinter { get; set; }
        public bool IsRemover { get; set; }
        public bool IsCreator { get; set; }
        public int? RoleId { get; set; }
        public bool IsGrantedRole { get; set; }
        /// <summary>
        /// Ignore keeps PermissionType out of any SQLite table, so a row loaded from local storage
        /// does not bring it back.
        /// </summary>
        [Ignore]
        public PermissionType PermissionType { get; set; }
    }
}
