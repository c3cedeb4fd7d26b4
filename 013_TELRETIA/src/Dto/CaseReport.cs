/*
 * Models a case report as the SQLite table CaseReport. Scalar properties become columns, while
 * every [Ignore] member lives only in memory and is never written to this table: the linked
 * Report, address, incidents, narratives, vehicles and entities. The constructor creates the
 * address and every list, so callers can add items without null checks; Narrative and Report are
 * left null until something sets them.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Dto
{
    [ExcludeFromCodeCoverage]
    [Table("CaseReport")]
    public class CaseReport
    {
        /// <summary>
        /// ReportIncidents and ReportIncidentIds both start empty, and nothing in this class keeps
        /// the two in step.
        /// </summary>
        public CaseReport()
        {
            ReportAddress = new ReportAddress();
            ReportIncidents = new List<ReportIncident>();
            ReportIncidentIds = new List<int>();
            vehicles = new List<Vehicle>();
            entities = new List<Entity>();
            NarrativeVersionList = new List<ReportNarrative>();
        }

        public string Id { get; set; }

        public bool? IsInactive { get; set; }

        /// <summary>
        /// Dates here are strings, not DateTime; PassDownExpireDate is the only typed date in the
        /// class.
        /// </summary>
        public string RecordDate { get; set; }

        public int? Recorder { get; set; }

        public string DateReported { get; set; }

        public string OccurredAfter { get; set; }

        public string OccurredBefore { get; set; }

        public string OfficerName { get; set; }

        public bool? IsDomesticViolence { get; set; }

        public bool? IsJuvenileRelated { get; set; }

        public bool? IsConfidential { get; set; }

        public bool? IsHateCrime { get; set; }

        public int? UcrIncidentCodeId { get; set; }

        public int? UcrExceptionalClearCodeId { get; set; }

        public int? UcrDispositionCodeId { get; set; }

        public string Synopsis { get; set; }

        public bool? IsAlarmRelated { get; set; }

        public bool? IsDamageRelated { get; set; }

        public bool? IsFireRelated { get; set; }

        public bool? IsInjuryRelated { get; set; }

        public bool? IsTheftRelated { get; set; }

        public int? SupervisorOnDutyId { get; set; }

        public bool? IsSupervisorNotified { get; set; }

        public string Prefix { get; set; }

        public string Reference { get; set; }

        public bool? MarkAsRead { get; set; }

        public string ManagerOnDutyName { get; set; }

        public bool? IncludeInPassDown { get; set; }

        /// <summary>
        /// Because PassDownExpireDate is ignored, it is never stored in the local table even though
        /// IncludeInPassDown is.
        /// </summary>
        [Ignore]
        public DateTime? PassDownExpireDate { get; set; }

        [Ignore]
        public virtual Report Report { get; set; }

        [Ignore]
        public ReportAddress ReportAddress { get; set; }

        [Ignore]
        public List<ReportIncident> ReportIncidents { get; set; }

        [Ignore]
        public List<int> ReportIncidentIds { get; set; }

        [Ignore]
        public ReportNarrative Narrative { get; set; }

        [Ignore]
        public List<Vehicle> vehicles { get; set; }

        [Ignore]
        public List<Entity> entities { get; set; }

        [Ignore]
        public List<ReportNarrative> NarrativeVersionList { get; set; }

    }
}
