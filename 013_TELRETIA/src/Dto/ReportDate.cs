/*
 * One dated entry of a report. It is linked by the string fk_Report, typed by fk_DateType with the
 * DateType text, and its Date is kept as a string.
 */
using SQLite;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class ReportDate
    {
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public string fk_Report { get; set; }
        public int fk_DateType { get; set; }
        public string Date { get; set; }
        public string DateType { get; set; }
    }
}
