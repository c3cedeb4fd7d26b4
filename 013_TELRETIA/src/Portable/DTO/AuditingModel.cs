using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// DTO for Auditing
    /// </summary>
    public class AuditingModel
    {
        /// <summary>
        /// Record Date
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Identifier of the Auditing record
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// User Id that made the action reported by the Auditing record
        /// </summary>
        public int? fk_user { get; set; }

        /// <summary>
        /// Report that was modified by the Auditing record
        /// </summary>
        public Guid? fk_Report { get; set; }

        /// <summary>
        /// Type of change
        /// </summary>
        public int? fk_itemType { get; set; }

        /// <summary>
        /// Notes
        /// </summary>
        public string ActionTaken { get; set; }

        /// <summary>
        /// Note on the Auditing entry
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// User Ip that made the action reported by the Auditing record
        /// </summary>
        public string UserIP { get; set; }

        /// <summary>
        /// User EmailTo that made the action reported by the Auditing record
        /// </summary>
        public string EmailTo { get; set; }
    }
}
