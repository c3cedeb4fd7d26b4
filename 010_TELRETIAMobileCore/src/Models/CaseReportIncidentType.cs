/*
 * SQLite row that links a case report to an incident type and keeps a copy of that type's fields.
 * SqliteId is the local auto-increment key, separate from the nullable Id.
 */
using System.Collections.Generic;
using SQLite;

namespace TELRETIA.Mobile.Core.Models
{
    /// <summary>
    /// SQLite model for table CaseReportIncidentType
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CaseReportIncidentType : Interfaces.IClientCacheDatabase
    {
        [PrimaryKey, AutoIncrement]
        public int SqliteId { get; set; }

        public string CaseReportId { get; set; }

        /// <summary>
        /// IncidentTypeId is not nullable, so it stores 0 when unset, unlike the nullable Id.
        /// </summary>
        public int IncidentTypeId { get; set; }

        public int? Id { get; set; }

        public bool? IsInactive { get; set; }

        public string RecordDate { get; set; }

        public int? Recorder { get; set; }

        public string IncidentType { get; set; }

        public int? Left { get; set; }

        public int? Right { get; set; }

        public string FullString { get; set; }

        public int? fk_Clery { get; set; }

        public int? fk_EntityCategoricalInformation { get; set; }

        public string Abbreviation { get; set; }

        public int? ParentID { get; set; }

        public string EmailReportsAfterWritten { get; set; }

        public string EmailReportsAfterReview { get; set; }

        public string EmailAnalysisAlertNotifications { get; set; }

        public int? ChildLevel { get; set; }

        /// <summary>
        /// Marked Ignore, so the child list is never written to the table and is not filled on rows
        /// read back from it.
        /// </summary>
        [Ignore]
        public List<int> Children { get; set; }

        public string NodePath { get; set; }

        public string Name { get; set; }
    }
}
