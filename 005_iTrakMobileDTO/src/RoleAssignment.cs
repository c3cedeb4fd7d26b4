using System;
using System.Collections.Generic;
using SQLite;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A role given to the user at a site (PropertyId) or at a group of sites (PropertyGroupId).
    /// </summary>
    public class RoleAssignment
    {
        public Guid RoleId { get; set; }
        public Guid? PropertyId { get; set; }
        public Guid? PropertyGroupId { get; set; }

        /// <summary>
        /// Stored in the RolePermission table.
        /// </summary>
        [Ignore]
        public List<RolePermission> Permissions { get; set; }
    }
}
