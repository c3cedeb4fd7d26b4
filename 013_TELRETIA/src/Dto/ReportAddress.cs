/*
 * Street address attached to a report. It has a primary set and a Secondary set of location,
 * number, direction, street, street type and apartment fields, plus shared city, state, country
 * and zip.
 */
using SQLite;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class ReportAddress
    {
        /// <summary>
        /// PrimaryKey marks Id as the sqlite-net key column, and the key is nullable.
        /// </summary>
        [PrimaryKey]
        public int? Id { get; set; }
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        /// <summary>
        /// fk_Report is a string, the same type as Report.Id, and links the address to its report.
        /// </summary>
        public string fk_Report{ get; set; }
        public int? fk_Location { get; set; }
        public string StreetNumber { get; set; }
        public int? fk_Direction { get; set; }
        public string Street { get; set; }
        public int? fk_StreetType { get; set; }
        public string Apartment { get; set; }
        /// <summary>
        /// The Secondary fields repeat the primary set for a second street, for example a cross
        /// street, each one nullable or free text.
        /// </summary>
        public int? fk_LocationSecondary { get; set; }
        public string StreetNumberSecondary { get; set; }
        public int? fk_DirectionSecondary { get; set; }
        public string StreetSecondary { get; set; }
        public int? fk_StreetTypeSecondary { get; set; }
        public string ApartmentSecondary { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
    }
}
