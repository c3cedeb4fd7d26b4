/*
 * Numeric codes for report date fields and for report sections.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TELRETIA.Common.Enums
{
    /// <summary>
    /// Date field codes run from 100 upward with gaps; the UnknownType members hold codes 103 and
    /// 107 to 109, and DateReported 117 is the highest.
    /// </summary>
    public enum ReportDateType
    {
	    OccurredDate                = 100,
        IncidentOccurredAfter       = 101,
        IncidentOccurredBefore      = 102,
        UnknownType3                = 103,
        UnknownType4                = 107,
        UnknownType5                = 108,
        UnknownType6                = 109,
        ApprehensionTime            = 111,
        TowedTime                   = 112,
        DueDate                     = 114,//used for supplements
        PaidDate                    = 115,//used for supplements
        CitationCancelled           = 116,
        DateReported                = 117
    }

    /// <summary>
    /// Section codes in the 1000 range; several equal SubReportType values, for example
    /// ReportContact 1000 matches Contact 1000 and ReportDigitalMedia 1006 matches Digitalmedia
    /// 1006.
    /// </summary>
    public enum ReportSections
    {
        // do not use negative number here
	    None = 0,
        ReportContact                               = 1000,
        /// <summary>
        /// AddAnimal 1041 and AddAgencyRep 1042 are the highest codes, even though they are listed
        /// near the top.
        /// </summary>
        AddAnimal                                   = 1041,
        AddAgencyRep                                = 1042,
        ReportVehicle                               = 1002,//LicensePlate=601
        ReportProperty                              = 1001,//ProeprtyDescription = 600
        ReportExternalAgency                        = 1033,
        ReportDigitalMedia                          = 1006,//FileName=422
        ReportSupplements                           = 1010,//SupplementName=443
        ReportTasks                                 = 1011,//TaskDescription=444
	    ReportClery                                 = 1035,
        ReportCustomFields                          = 1039
     }
}
