/*
 * Links a report id to whether a warrant was issued.
 */
namespace TELRETIA.Dto
{
    public class WarrantCitation
    {
        public int pk_WarrantCitation { get; set; }
        public string ReportId { get; set; }
        public bool WarrantIssued { get; set; }
    }
}
