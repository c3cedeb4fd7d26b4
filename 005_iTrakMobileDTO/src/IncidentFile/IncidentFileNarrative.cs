/*
 * Note of an incident file, tied to it by HostRecordId, with a title, the text and who created or
 * last changed it; synchronized as a DtoBase record.
 */
using System;
using Melberel.DataSync.Core;
using SQLite;

namespace iTrak.Mobile.DTO.IncidentFile
{
    /// <summary>
    /// A note of an incident file (HostRecordId).
    /// </summary>
    public class IncidentFileNarrative : DtoBase
    {
        /// <summary>
        /// Stored in the "id" column; ReferenceId stays the primary key.
        /// </summary>
        [Column("id")]
        public Guid MultiNoteId { get; set; }

        [Reference(typeof(IncidentFile), nameof(IncidentFile.IncidentFileId))]
        public Guid HostRecordId { get; set; }
        public string Title { get; set; }
        public string Note { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
    }
}
