/*
 * Defines two row shapes for reviewing incidents against Clery statistics: CleryReviewInfo and
 * CleryReviewInfoToExport. Both extend their own count base type and carry the same report,
 * incident, location, offense, contact, occurrence and disposition fields. Only CleryReviewInfo
 * adds OccuredDateAsDate, a DateTime next to the text date. Neither empty constructor sets any
 * field.
 */
using System;

namespace TELRETIA.Portable.DTO.DTO.CleryReview
{
    public class CleryReviewInfo : CleryReviewCounts
    {
        public bool? IsCleryStatsRequired { get; set; }
        public Guid? pk_Report { get; set; }
        public int pk_CleryIncident { get; set; }
        public string Reference { get; set; }
        public string OccuredDate { get; set; }
        public DateTime OccuredDateAsDate { get; set; }
        /// <summary>
        /// Null when no outside-crime ID is set.
        /// </summary>
        public int? pk_OutsideCrime { get; set; }
        public string Location { get; set; }
        public string OutSideAgency { get; set; }
        public string SpecificLocation { get; set; }
        public string IncidentType { get; set; }
        public string CleryOffense { get; set; }
        public string CleryLocation { get; set; }
        public int? fk_Group { get; set; }
        public string ContactNames { get; set; }
        /// <summary>
        /// These are plain ints, so a row without occurrences reads 0 rather than null.
        /// </summary>
        public int DomesticViolenceOccurrences { get; set; }
        public int DatingViolenceOccurrences { get; set; }
        public int StalkingOccurrences { get; set; }
        public string UnfoundedCrimes { get; set; }
        public string IncidentDisposition { get; set; }

        public CleryReviewInfo()
        {
        }
    }

    /// <summary>
    /// Matches CleryReviewInfo field for field except OccuredDateAsDate, so an exported row carries
    /// only the text date.
    /// </summary>
    public class CleryReviewInfoToExport : CleryReviewCountsToExport
    {
        public bool? IsCleryStatsRequired { get; set; }
        public Guid? pk_Report { get; set; }
        public int pk_CleryIncident { get; set; }
        public string Reference { get; set; }
        public string OccuredDate { get; set; }
        public int? pk_OutsideCrime { get; set; }
        public string Location { get; set; }
        public string OutSideAgency { get; set; }
        public string SpecificLocation { get; set; }
        public string IncidentType { get; set; }
        public string CleryOffense { get; set; }
        public string CleryLocation { get; set; }
        public int? fk_Group { get; set; }
        public string ContactNames { get; set; }
        public int DomesticViolenceOccurrences { get; set; }
        public int DatingViolenceOccurrences { get; set; }
        public int StalkingOccurrences { get; set; }
        public string UnfoundedCrimes { get; set; }
        public string IncidentDisposition { get; set; }
        public CleryReviewInfoToExport()
        {
        }
    }
}
