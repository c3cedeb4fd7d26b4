/*
 * Report type lookup row that sqlite-net stores in the d_ReportType table, keyed by a nullable Id.
 * It implements both IServiceDto and IOfflineTable.
 */
using SQLite;
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Dto
{
    /// <summary>
    /// The Table attribute maps this class to d_ReportType instead of a table named after the
    /// class.
    /// </summary>
    [Table("d_ReportType")]
	public class ReportType : IServiceDto, IOfflineTable
	{
		public bool IsInactive { get; set; }
        public string Value { get; set; }
		/// <summary>
		/// RecordDate is a DateTime here, while most other records in this folder keep it as a
		/// string.
		/// </summary>
		public DateTime RecordDate { get; set; }
		public int Recorder { get; set; }
        public string ReportTypeString { get; set; }
        public bool IsVisible { get; set; }

        public string Description { get; set; }
        public bool IsReviewed { get; set; }
        public string ReportURL { get; set; }
        public bool IsORIO { get; set; }
        public bool IsDispatchReport { get; set; }
        /// <summary>
        /// Sort, SequenceRequired and IncludeInSupplement are nullable, so they can stay unset.
        /// </summary>
        public int? Sort { get; set; }
        public bool? SequenceRequired { get; set; }
        public bool? IncludeInSupplement { get; set; }

        [PrimaryKey]
        public int? Id { get; set; }

        public int? GroupId { get; set; }

        public string Abbreviation { get; set; }

	}
}
