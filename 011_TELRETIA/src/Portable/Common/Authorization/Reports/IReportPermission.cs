using System.ComponentModel.DataAnnotations.Schema;

namespace TELRETIA.Portable.Common.Authorization.Reports
{
    /// <summary>
    /// A null ReportType or Group means the permission is not limited to particular report types or
    /// groups.
    /// </summary>
    public interface IReportPermission
    {
        /// <summary>
        /// The reportype of the permission
        /// Null means does not apply reportypes
        /// </summary>
        int? ReportType { get; set; }
        /// <summary>
        /// The group of the permission
        /// Null means does not apply groups
        /// </summary>
        int? Group { get; set; }
        /// <summary>
        /// If the user can screen
        /// </summary>
        bool CanScreen { get; set; }
        /// <summary>
        /// If the user can show the follow up
        /// </summary>
        bool CanShowFollow { get; set; }
        /// <summary>
        /// If the user can print
        /// </summary>
        bool CanPrintSingle { get; set; }
        /// <summary>
        /// If the user can email
        /// </summary>
        bool CanEmail { get; set; }
        /// <summary>
        /// If the user is an unassigned group
        /// </summary>
        bool IsUnassignedGroup { get; set; }
    }
}
