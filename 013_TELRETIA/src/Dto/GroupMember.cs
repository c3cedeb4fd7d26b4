/*
 * GroupMember records one user's membership in a group, with role, flags and display names. Unlike
 * most records here, it marks removal with IsDeleted.
 */
namespace TELRETIA.Dto
{
    public class GroupMember
    {
        public bool IsDeleted { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int UserId { get; set; }
        public bool IsMemberGroup { get; set; }
        public int MemberRoleId { get; set; }
        /// <summary>
        /// These three flags are nullable, so null stands apart from an explicit false.
        /// </summary>
        public bool? IsDefaultGroup { get; set; }
        public bool? IsGroupAdmin { get; set; }
        public bool? IsGroupSupervisor { get; set; }
        public int? ParentGroup { get; set; }
        public string UserName { get; set; }
        public string RoleName { get; set; }
    }
}
