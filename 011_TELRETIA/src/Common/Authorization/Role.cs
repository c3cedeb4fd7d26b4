/*
 * Serializable role record holding a name, a numeric ID, a review-level flag and a RolePermissions
 * set.
 */
namespace TELRETIA.Common.Authorization
{
    using System;

    [Serializable]
    public class Role
    {
        public RolePermissions Permissions { get; set; }

        public string RoleName { get; set; }

        public int RoleID { get; set; }

        /// <summary>
        /// Indicates that user is in review level
        /// </summary>
        public bool IsUserInReviewLevel { get; set; }

        public Role()
        {
            // The constructor supplies an empty permission set, so Permissions is non-null unless
            // a caller replaces it.
            Permissions = new RolePermissions();
        }
    }
}
