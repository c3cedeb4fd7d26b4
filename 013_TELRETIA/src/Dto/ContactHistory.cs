/*
 * One row of a contact's history: the report and its date, reference number, contact type,
 * location, incident type and report type id.
 */
using System;

namespace TELRETIA.Dto
{
    public class ContactHistory
    {
        public string ReportId { get; set; }
        public DateTime ReportDate { get; set; }
        public string ReferenceNumber { get; set; }
        public string ContactType { get; set; }
        public string Location { get; set; }
        public string IncidentType { get; set; }
        public int ReportTypeId { get; set; }
    }
}
