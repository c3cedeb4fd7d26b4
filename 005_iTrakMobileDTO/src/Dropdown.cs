using System;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A value of a pick list of the given Type. PropertyId and DepartmentId limit it to a site
    /// or a department, ParentId to the value chosen in the parent list; null means no limit.
    /// </summary>
    public class Dropdown
    {
        public Guid Id { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public Guid? PropertyId { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid? ParentId { get; set; }
    }
}
