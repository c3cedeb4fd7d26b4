/*
 * Sub-report codes in the 1000 range; Contact, Property, Vehicle and Digitalmedia share their
 * values with the matching ReportSections members.
 */
namespace TELRETIA.Common.Enums
{
    public enum SubReportType
    {
        Contact                         = 1000,
        Property                        = 1001,
        Vehicle                         = 1002,
        CaseReportMainInfo              = 1004,
        Digitalmedia = 1006,
        Narrative                       = 1008,
        BoloMain                        = 1020,
        CitationMain                    = 1032
    }
}
