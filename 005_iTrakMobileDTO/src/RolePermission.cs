using System;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A permission name (e.g. "Create_DailyLog") granted by a role within a department.
    /// </summary>
    public class RolePermission
    {
        public Guid RoleId { get; set; }
        public Guid DepartmentId { get; set; }
        public string Permission { get; set; }
    }
}
