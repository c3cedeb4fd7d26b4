/*
 * Turns a citation and its report into a flat CitationSearch record, pulling contacts, vehicles
 * and statute text from data services resolved through DI. Group and identity fields are filled
 * first. Then active contacts, active vehicle plates and active violations are each turned into
 * text and joined with ";". GetCitationNumber picks the number shown for the citation. A missing
 * report gives fallback values rather than an error: the current time, an empty number and group
 * -1.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.Report;

namespace TELRETIA.Dto
{
    public static class CitationExtensions
    {
        public static CitationSearch ToCitationSearchModel(this TELRETIA.Portable.DTO.Citation.Citation citation)
        {
            var violationData = DI.Get<IViolationData>();
            var groupData = DI.Get<IGroupData>();
            var contactData = DI.Get<IContactData>();
            var vehicleData = DI.Get<IVehicleData>();

            // A citation counts as single-group only when exactly one group id exists. Only then
            // is that id copied below.
            var citationSearch = new CitationSearch
            {
                IsSingleGroup = groupData.GetAllGroupIds().Count == 1
            };
            if (citationSearch.IsSingleGroup)
            {
                citationSearch.SingleGroupId = groupData.GetAllGroupIds()[0];
            }

            // Falls back to the current time when the report or its date is missing; the lines
            // below also tolerate a missing report.
            citationSearch.CitationDateTime = citation.Report?.OccurredDate?.Date ?? System.DateTime.Now;
            // Empty when the report is null; see GetCitationNumber for which report field wins.
            citationSearch.CitationNumber = GetCitationNumber(citation.Report);
            if (citation.Report != null)
            {
                citationSearch.OfflineMobileNumber = citation.Report.OfflineMobileNumber;
            }
            citationSearch.ReportId = citation.ReportId.ToString();
            citationSearch.CitationId = citation.CitationId;
            // -1 marks "no group" when the citation has no report.
            citationSearch.GroupId = citation.Report?.GroupId ?? -1;
            citationSearch.Recorder = citation.Recorder;
            // Zero or negative officer ids are normalized to -1, so 0 and -5 both become -1.
            citationSearch.IssuingOfficerId = citation.IssuingOfficerId > 0 ? citation.IssuingOfficerId : -1;

            var contactsTextString = string.Empty;
            var contacts = contactData.GetContactsByReportId(citation.ReportId)
                .Where(x => !x.IsInactive)
                .ToList();
            // Each name is padded with spaces, so two contacts give " Doe, Jane ; Roe, Rick ".
            // With no active contacts the text is empty.
            var contactsArray = contacts.Select(x => $" {x.LastName}, {x.FirstName} ").ToArray();
            contactsTextString = string.Join(";", contactsArray);
            citationSearch.ContactsText = contactsTextString;

            var plateNumberTextString = string.Empty;
            var vehicles = vehicleData.GetVehicleByReportId(citation.ReportId)
                .Where(x => !x.IsInactive)
                .ToList();
            var vehiclesArray = vehicles.Select(x => x.Plate).ToArray();
            plateNumberTextString = string.Join(";", vehiclesArray);
            citationSearch.PlateNumberText = plateNumberTextString;

            var violations = new List<string>();
            var violationsTextString = string.Empty;
            // A null violation list is treated as empty, so ViolationText stays empty.
            var reportViolations = citation.ReportViolations ?? new List<TELRETIA.Portable.DTO.Report.ReportViolation>();
            var nonInactiveReportViolations = reportViolations.Where(x => !x.IsInactive).ToList();
            foreach (var violation in nonInactiveReportViolations)
            {
                // A missing StatuteId is looked up as -1. If no statute is found, the
                // interpolation still adds an entry of two spaces.
                var statute = violationData.GetHViolationById(violation.StatuteId ?? -1);
                var description = $" {statute?.FullString} ";
                violations.Add(description);
            }
            if (violations.Count > 0)
            {
                violationsTextString = string.Join(";", violations.ToArray());
            }
            citationSearch.ViolationText = violationsTextString;

            return citationSearch;
        }

        /// <summary>
        /// Prefers a non-blank ReferenceNumber, then a positive TrackingNumber, and otherwise
        /// returns empty. For example, ReferenceNumber " " with TrackingNumber 42 gives "42", and
        /// TrackingNumber 0 gives "".
        /// </summary>
        private static string GetCitationNumber(TELRETIA.Portable.DTO.Report.Report reportForCitation)
        {
            var citationNumberString = string.Empty;
            if (reportForCitation == null)
            {
                return citationNumberString;
            }

            if (!string.IsNullOrWhiteSpace(reportForCitation.ReferenceNumber))
            {
                citationNumberString = reportForCitation.ReferenceNumber;
            }
            else if (reportForCitation.TrackingNumber > 0)
            {
                citationNumberString = reportForCitation.TrackingNumber.ToString();
            }
            return citationNumberString;
        }
    }
}
