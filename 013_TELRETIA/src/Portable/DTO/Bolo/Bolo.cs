/*
 * Defines two records. Bolo is a report-linked notice with type, group, action fields and release
 * and expiration dates. UserBolo holds one user's read state for a report and is mapped to a
 * SQLite table. Both are excluded from code coverage. UserBolo exposes ReferenceId from DtoBase as
 * its id column and sets RecordDate to local now when constructed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SQLite;

namespace TELRETIA.Portable.DTO.Bolo
{ 
    [ExcludeFromCodeCoverage]
    public class Bolo
    {
        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public Guid ReportId { get; set; }
        public int BoloTypeId { get; set; }
        public string BoloType { get; set; }
        public int? GroupId { get; set; }
        public string Group { get; set; } 
        public string GeneratedAsResultOf { get; set; }
        public string ActionTaken { get; set; }
        public string ActionPlan { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? ExpirationDate { get; set; }

        #region Client-Only Helpers
        /// <summary>
        /// Ignore keeps this computed value out of the SQLite table. It returns ReleaseDate when
        /// that is set and RecordDate otherwise, so a notice with no release date sorts by its
        /// record time.
        /// </summary>
        [Ignore]
        public DateTime OrderDate 
        {
            get
            {
                return !ReleaseDate.HasValue ? RecordDate : ReleaseDate.Value;
            }
        }
        #endregion
    }
    
    [ExcludeFromCodeCoverage]
    [Newtonsoft.Json.JsonObject(Title = "UserBoloTable")]
    public class UserBolo : DtoBase
    {
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public const string TABLE_NAME = "UserBoloTable";

        public UserBolo()
        {
            // Local time, not UTC.
            RecordDate = DateTime.Now;
        }
        
        /// <summary>
        /// Maps the base ReferenceId to column id. The empty setter discards any value written
        /// here, so the key always reads back as ReferenceId.
        /// </summary>
        [Column("id")]
        public Guid UserBoloId 
        { 
            get 
            { 
                return ReferenceId; 
            }
            set { }
        }
        
        public Guid ReportId { get; set; }
        public int  UserId { get; set; }
        public bool? IsRead { get; set; }
        
        [Melberel.DataSync.Core.DateTimeLocal]
        public DateTime? ReadDate { get; set; }
        
        [Melberel.DataSync.Core.DateTimeLocal]
        public DateTime RecordDate { get; set; }
    }
}
